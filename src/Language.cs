/// <summary>
/// テキスト設定(AutoTextSetter.setTextFileName の第2引数)の種類。
/// Generic2 は説明文用で、数値 2 と同じ。
/// </summary>
public enum Language
{
	Generic2 = 2,
}
