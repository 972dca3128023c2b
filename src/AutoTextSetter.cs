/*
 * Loads a per-language text asset from Resources and writes it into the Text or tk2dTextMesh on
 * the same object. The name is m_TextFileName plus an optional two-digit number, and the result
 * can be cut to m_MaxLine lines; every public setter updates these fields and reloads, so the last
 * call decides what is shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 言語別のテキストファイル（Resources/Text/jp か Text/en の下）を読み、同じオブジェクトの
/// Text か tk2dTextMesh に表示する。言語を変えたときはシーンを読み直すので、その都度読む。
/// </summary>
public class AutoTextSetter : MonoBehaviour
{
	private const string TextRoot = "Text/";

	[SerializeField]
	private string m_TextFileName;	// 表示するテキストファイル名（"common/fish_name_01" など）。LoadText では番号の前に付く頭
	[SerializeField]
	private int m_TextNum = -1;		// ファイル名の後ろに付ける2桁の番号（-1 なら付けない）
	[SerializeField]
	private int m_MaxLine;			// 表示する最大行数（0 なら全部）

	private void Awake()
	{
		// インスペクタでファイル名があれば最初から表示する
		if (!string.IsNullOrEmpty(m_TextFileName))
		{
			SetText(LoadFileText());
		}
	}

	/// <summary>
	/// ファイル名を指定して表示する。maxLine は表示する最大行数（0 なら全部）
	/// </summary>
	public void setTextFileName(string fileName, int maxLine = 0)
	{
		m_TextFileName = fileName;
		// Reset so a plain file name does not pick up a number left over from an earlier LoadText
		// call.
		m_TextNum = -1;
		m_MaxLine = maxLine;
		SetText(LoadFileText());
	}

	/// <summary>
	/// インスペクタのファイル名の後ろに2桁の番号を付けて読む（"common/tackle_name_" と 3 で "common/tackle_name_03"）
	/// </summary>
	public void LoadText(int num)
	{
		m_TextNum = num;
		SetText(LoadFileText());
	}

	/// <summary>
	/// ファイル名の頭を差し替えてから番号付きで読む
	/// </summary>
	public void LoadText(int num, string fileName)
	{
		m_TextFileName = fileName;
		LoadText(num);
	}

	/// <summary>
	/// ファイルを通さずにそのまま表示する
	/// </summary>
	public void DirectSetText(string text)
	{
		SetText(text);
	}

	/// <summary>
	/// 今の言語でのテキストファイルの中身を返す（無ければ空文字）
	/// </summary>
	public static string GetLocalizationText(string fileName)
	{
		// Any language other than Japanese reads the en folder.
		string folder = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "jp/" : "en/";
		TextAsset asset = Resources.Load<TextAsset>(TextRoot + folder + fileName);
		if (asset == null)
		{
			Debug.LogWarning("テキストがありません:" + TextRoot + folder + fileName);
			return string.Empty;
		}
		// 改行コードを揃え、末尾の改行は表示しない
		return asset.text.Replace("\r\n", "\n").TrimEnd('\n');
	}

	private string LoadFileText()
	{
		// D2 pads to two digits: 3 gives "03", 12 gives "12", and 123 stays "123".
		string fileName = m_TextNum >= 0 ? m_TextFileName + m_TextNum.ToString("D2") : m_TextFileName;
		string text = GetLocalizationText(fileName);
		if (m_MaxLine > 0)
		{
			string[] lines = text.Split('\n');
			// Five lines with m_MaxLine 3 keep the first three; the split works because line
			// endings were already turned into "\n".
			if (lines.Length > m_MaxLine)
			{
				text = string.Join("\n", lines, 0, m_MaxLine);
			}
		}
		return text;
	}

	private void SetText(string text)
	{
		Text uiText = GetComponent<Text>();
		// Text wins when both components exist; with neither, the text is not shown anywhere.
		if (uiText != null)
		{
			uiText.text = text;
			return;
		}
		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		if (textMesh != null)
		{
			textMesh.text = text;
		}
	}
}
