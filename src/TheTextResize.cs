/*
 * In Start, sets each listed Text's font size once to screen width divided by its _fontSire,
 * truncated; for example, 1080 / 20 gives 54. Later resolution changes leave it as it is.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TheTextResize : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		int iLength = LIST_TEXT_NEED_RESIZE.Count;
		for(int i = 0; i < iLength; i++)
		{
			LIST_TEXT_NEED_RESIZE[i].ResizeFont ();
		}
	}

	[System.Serializable]
	public struct CONFIG_TEXT
	{
		public Text _Text;
		public float _fontSire;

		public void ResizeFont()
		{
			if (_Text)
			{
				_Text.fontSize = (int)(Screen.width / _fontSire);
			}
		}
	}

	public List<CONFIG_TEXT> LIST_TEXT_NEED_RESIZE;
}
