/*
 * Holds the leading part of map scene names in a serialized asset and exposes it through a
 * read-only property that reads the nested settings object.
 */
using UnityEngine;


public class MapSettingParameter : ScriptableObject
{
    [Header("/=============マップの読み込み時のパラメーター===============/")]	
	[SerializeField]private MapSceneLodeParameter m_MapSceneLodeParameter;

	[System.Serializable]
	private class MapSceneLodeParameter{
		[Header("シーンの頭文字")]	
        public string MapSceneHeaderName;
	}

    public string MapSceneHeaderName {
    	get{
    		return m_MapSceneLodeParameter.MapSceneHeaderName;
    	}
    }
}
