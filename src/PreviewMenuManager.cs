/*
 * Menu handlers that start a course preview. Each Push_ method picks one course. PreviewStart then
 * records whether the menu came from Mission or Free fishing and switches GameManager to Preview
 * status. It fills a fixed free-fishing setup with a random start point from the course table,
 * logs an analytics event and loads the game scene.
 */
using System;
using UnityEngine;

public class PreviewMenuManager : MonoBehaviour
{
    //プレビューで動いているもののモード選択
    public enum SelectModePreview
    {
        Mission,
        Freefishing,
    };

    [SerializeField]
    FreeFishingInitTransTbl m_FreeFishingTransInfoTbl;

    void Push_ThunderRake() { PreviewStart( GameManager.CourseType.HR_00 ); }
    void Push_CircleRake() { PreviewStart( GameManager.CourseType.HR_01 ); }
    void Push_NorthWetland() { PreviewStart( GameManager.CourseType.HR_02 ); }
    void Push_LakeAcer() { PreviewStart( GameManager.CourseType.HR_03 ); }
    void Push_SouthWetland() { PreviewStart( GameManager.CourseType.HR_04 ); }
    void Push_RedRiver() { PreviewStart( GameManager.CourseType.HR_05 ); }

    void PreviewStart( GameManager.CourseType coures )
    {
        Singleton<SoundManager>.Instance.PlaySE( "seButton" );
        if( Singleton<GameManager>.Instance.GameStatus
           == GameManager.GameStatusNum.Mission )
        {
            // A status other than Mission or FreeFishing leaves PreviewIsSelectMode unchanged.
            Singleton<GameManager>.Instance.PreviewIsSelectMode = SelectModePreview.Mission;
        }
        else if( Singleton<GameManager>.Instance.GameStatus
           == GameManager.GameStatusNum.FreeFishing )
        {
            Singleton<GameManager>.Instance.PreviewIsSelectMode = SelectModePreview.Freefishing;
        }
        // The status must be Preview before the scene loads, since PreviewGameManager destroys
        // itself under any other status.
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Preview;

        Singleton<GameManager>.Instance.setCourseType( coures );

        GameManager.FreeFishingInfo info = new GameManager.FreeFishingInfo();
        info.startTimeHour = 0;
        info.endTimeHour = 99;
        info.startTimeMinute = 0;
        info.endTimeMinute = 0;
        info.season = GameManager.Season.Autumn;
        info.weather = GameManager.Weather.Sunny;
        info.waterTemperature = GameManager.WaterTemperatureType.Common;
        int course = (int)Singleton<GameManager>.Instance.getCourseType();
        // The int Range(0, 9) gives a start entry from 0 to 8, and the same index selects both
        // position and rotation.
        int oldnum = UnityEngine.Random.Range(0, 9);
        info.initPosition = m_FreeFishingTransInfoTbl.getFreeFishingTransInfo(course).initPosition[oldnum];
        info.initRotation = m_FreeFishingTransInfoTbl.getFreeFishingTransInfo(course).initRotation[oldnum];

        Singleton<GameManager>.Instance.SetFreeFishingInfo( info );

        // 計測解析
        GoogleAnalyticsV3.instance.LogEvent( "PREVIEW" , Singleton<GameManager>.Instance.getCourseType().ToString() , "Label" , 0 );
        Singleton<GameManager>.Instance.LoadGameScene();
    }
}
