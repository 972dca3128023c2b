/*
 * Stores per-map fog, fish ambient and water settings in a serialized asset and answers lookups by
 * map, weather, time and camera numbers. Fog data nest as map, then weather, then time slot, then
 * camera entry, and each camera entry also carries fish and above-water fog sub-settings; wave
 * scale and speed sit per map and camera only. Every getter first turns the time number into a
 * slot with WeatherToTimeChange and the camera number into an entry index with GetUseCameraNum,
 * then walks the nested arrays. The camera index comes from the order of the mask list, so every
 * camera-indexed array has to follow that order.
 */
using UnityEngine;
using System;

public class MapColorSettingParameter : ScriptableObject
{
    [Header("/=============マップの読み込み時のパラメーター===============/")]	
	[SerializeField]private MapColorParameter[] m_MapColorParameter;

    [SerializeField]
    [Header("/=============カメラのマスクパラメータ===============/")]
    private CameraMaskParameter[] m_CameraMaskParameter;

    /// <summary>
    /// Above-water view of the underwater fog, with the same four values as a camera entry; only
    /// the Water* getters read it, through WaetrColorParameter.
    /// </summary>
    [System.Serializable]
    private class WatColorParameter
    {
        [Header("フォグのスタート地点")]
        public float CameraStartFog;
        [Header("フォグの終了地点")]
        public float CameraEndFog;
        [Header("カメラのフォグの色")]
        public Color FogColor;
        [Header("FogOn関数のフォグの色")]
        public Color FogOnFogColor;
    }

    /// <summary>
    /// One camera entry inside a time slot: the Camera* getters read its own four fields, the Fish*
    /// getters read FisParameter and the Water* getters read WaetrColorParameter.
    /// </summary>
    [System.Serializable]
    private class CameraColorParameter
    {
        [Header("仕様動作名"), SerializeField]
        private string Name;
        [Header("フォグのスタート地点")]
        public float CameraStartFog;
        [Header("フォグの終了地点")]
        public float CameraEndFog;
        [Header("カメラのフォグの色")]
        public Color FogColor;
        [Header("FogOn関数のフォグの色")]
        public Color FogOnFogColor;
        [Header("[魚ののフォグパラメーター]")]
        public FishColorParameter FisParameter;
        [Header("[水上の水中フォグのカラーパラメーター(水上のみ)]")]
        public WatColorParameter WaetrColorParameter;
    }

    /// <summary>
    /// Fog range plus ambient colors for the jump and fight states, read by FishFogStart,
    /// FishFogEnd, FishJumpAmbientFog and FishFightAmbientFog.
    /// </summary>
    [System.Serializable]
    private class FishColorParameter
    {
        [Header("フォグのスタート地点")]
        public float CameraStartFog;
        [Header("フォグの終了地点")]
        public float CameraEndFog;
        [Header("ジャンプ中のアンビエントカラー")]
        public Color JunpAmbientColor;
        [Header("ファイト中のアンビエントカラー")]
        public Color FightAmbientColor;
    }
    [System.Serializable]
    private class TimeColorParameter
    {
        [Header("[時間名]")][SerializeField]
        private string Name;
        [Header("[カメラフォグのフォグパラメーター]")]
        public CameraColorParameter[] CameraParameter = new CameraColorParameter[2];
    }
    [System.Serializable]
    private class WeatherColorParameter
    {
        [Header("/*天気名*/")][SerializeField]
        private string Name;
        /// <summary>
        /// Four slots by default, but WeatherToTimeChange only ever returns 0, 1 or 2, so the
        /// getters select from the first three slots.
        /// </summary>
        [Header("/*時間のフォグパラメーター*/")]
        public TimeColorParameter[] TimeParameter = new TimeColorParameter[4];
    }

    [System.Serializable]
    private class CameraWaterScaleParameter
    {
        [Header("仕様動作名")]
        [SerializeField]
        private string Name;
        /// <summary>
        /// Range only limits the Inspector slider to 0.02 to 0.15; this class does not clamp values
        /// that reach the field another way.
        /// </summary>
        [Range(0.02f, 0.15f)]
        [Header("[波のスケール(水上のみ)]")]
        public float WaterScale;
        [Header("[水のスピード]")]
        public Vector4 WaterSpeed;
    }
    [System.Serializable]
    private class MapColorParameter
    {
        [Header("||ステージ名||")]
        [SerializeField]
        private string Name;
        [Header("||ステージフォグのフォグパラメーター||")]
        public WeatherColorParameter[] WeatherParameter = new WeatherColorParameter[3];
        [Header("||カメラ毎の波のスケールパラメーター||")]
        public CameraWaterScaleParameter[] CameraWaterScaleParameter = new CameraWaterScaleParameter[3];
    }

    [System.Serializable]
    private class CameraMaskParameter
    {
        [Header("仕様動作名")]
        [SerializeField]
        private string Name;
        [SerializeField]
        [Header("使用カメラ(複数個選択可能)")]
        [EnumMask]
        private StageCameraManager.CameraType CameraType;

        public StageCameraManager.CameraType GetCameraType
        {
            get
            {
                return CameraType;
            }
        }
    }

    /// <summary>
    /// 天気とタイム番号から使用する時間の番号を返す
    /// </summary>
    /// <param name="weatherNum">天気番号</param>
    /// <param name="timeNum">タイム番号</param>
    /// <returns>番目の時間を渡す</returns>
    private int WeatherToTimeChange(int weatherNum, int timeNum)
    {
        // For the three listed weathers, time 0 or 1 maps to slot 0, 2 to slot 1 and 3 to slot 2,
        // and anything else, negative or 4 and up, falls back to slot 0; any other weather value
        // skips the switch and also gets slot 0. Example: Rainy with timeNum 3 gives slot 2.
        switch((GameManager.Weather)weatherNum){
            case GameManager.Weather.Sunny:
            case GameManager.Weather.Cloudiness:
            case GameManager.Weather.Rainy:
            return timeNum <= 1 ? 0 : (timeNum == 2 ? 1 : (timeNum == 3 ? 2 : 0));
        }
        return 0;
    }

    /// <summary>
    /// フォグの色を返す
    /// </summary>
    /// <param name="mapNum">マップ番号</param>
    /// <param name="weatherNum">天気番号</param>
    /// <param name="timeNum">タイム番号</param>
    /// <param name="cameraNum">カメラ番号</param>
    /// <returns>フォグの色</returns>
    public Color CameraFogColor(int mapNum, int weatherNum, int timeNum,int cameraNum)
    {
        // Every getter below repeats the same three steps: time slot, camera entry, then the
        // nested walk; a change to the lookup path has to be made in each of them.
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum,weatherNum,timeNum,cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .FogColor;
    }

    /// <summary>
    /// フォグOnの色を返す
    /// </summary>
    /// <param name="mapNum">マップ番号</param>
    /// <param name="weatherNum">天気番号</param>
    /// <param name="timeNum">タイム番号</param>
    /// <returns>フォグの色</returns>
    public Color CameraFogOnColor(int mapNum, int weatherNum, int timeNum, int cameraNum)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .FogOnFogColor;
    }
    
    public float CameraFogStart(int mapNum, int weatherNum, int timeNum,int cameraNum)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .CameraStartFog;
    }

    public float CameraFogEnd(int mapNum, int weatherNum, int timeNum, int cameraNum)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .CameraEndFog;
    }

    /// <summary>
    /// Leaving out cameraNum means camera 0, so the result comes from whichever mask entry first
    /// includes bit 0.
    /// </summary>
    public Color WaterFogOnColor(int mapNum, int weatherNum, int timeNum, int cameraNum = 0)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .WaetrColorParameter.FogOnFogColor;
    }

    public Color WaterFogColor(int mapNum, int weatherNum, int timeNum,int cameraNum = 0)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .WaetrColorParameter.FogColor;
    }

    public float WaterFogStart(int mapNum, int weatherNum, int timeNum, int cameraNum = 0)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .WaetrColorParameter.CameraStartFog;
    }

    public float WaterFogEnd(int mapNum, int weatherNum, int timeNum, int cameraNum = 0)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .WaetrColorParameter.CameraEndFog;
    }

    public Color FishFightAmbientFog(int mapNum, int weatherNum, int timeNum, int cameraNum = 0)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .FisParameter.FightAmbientColor;
    }
    public Color FishJumpAmbientFog(int mapNum, int weatherNum, int timeNum, int cameraNum = 0)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .FisParameter.JunpAmbientColor;
    }

    public float FishFogStart(int mapNum, int weatherNum, int timeNum,int cameraNum = 0)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .FisParameter.CameraStartFog;
    }

    public float FishFogEnd(int mapNum, int weatherNum, int timeNum, int cameraNum = 0)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].WeatherParameter[weatherNum].TimeParameter[tWeatherToTimeNum].CameraParameter[tUseCameraNum]
            .FisParameter.CameraEndFog;
    }

    public float WaterScale(int mapNum, int weatherNum, int timeNum, int cameraNum = 0)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        // Reads the per-map camera array, so only the camera's mask-list position decides the
        // result; any weather or time gives the same value.
        return m_MapColorParameter[mapNum].CameraWaterScaleParameter[tUseCameraNum]
            .WaterScale;
    }

    public Vector4 WaterSpeed(int mapNum, int weatherNum, int timeNum, int cameraNum = 0)
    {
        int tWeatherToTimeNum = WeatherToTimeChange(weatherNum, timeNum);
        int tUseCameraNum = GetUseCameraNum(mapNum, weatherNum, timeNum, cameraNum);
        return m_MapColorParameter[mapNum].CameraWaterScaleParameter[tUseCameraNum]
            .WaterSpeed;
    }

    /// <summary>
    /// Returns the position of the first mask entry whose bit cameraNum is set, so when two entries
    /// cover the same camera the earlier one wins.
    /// </summary>
    public int GetUseCameraNum(
        int mapNum,
        int weatherNum,
        int timeNum,
        int cameraNum
        )
    {
        for (int i = 0; i < m_CameraMaskParameter.Length; i++)
        {
            // Shift binds tighter than &, so this tests bit cameraNum. Example: mask 5 (bits 0 and
            // 2) with cameraNum 2 gives 5>>2 = 1, and 1&1 = 1, a match; with cameraNum 1 it gives
            // 2&1 = 0, no match.
            if ((((int)m_CameraMaskParameter[i].GetCameraType) >> cameraNum &1) != 0) return i;
        };
        // When no entry covers the camera, or the list is empty, an error is logged and index 0 is
        // returned, so the getters fall back to the first camera entry's data.
        Singleton<DebugManager>.Instance.DebugLogError("存在しないカメラです:");
        return 0;
    }


}
