// Stand-in for the 2D Toolkit's tk2dTextMesh: a text component that keeps its text.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] private string m_Text = "";

	public string text
	{
		get { return m_Text; }
		set { m_Text = value; }
	}
}
