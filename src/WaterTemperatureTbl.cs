/*
 * Inspector-filled water temperatures, looked up by course, then season, then temperature type,
 * each by the enum's integer value. getCourseData, getSeasonData and getWaterTemperature walk the
 * three levels. The default sizes are 10 courses, 5 seasons and 3 types, and an index past an
 * array's length throws.
 */
using UnityEngine;


public class WaterTemperatureTbl : MonoBehaviour {

	private const int WaterTemperatureTypeNum = 3;

	[System.Serializable]
	public class SeasonData {
		[SerializeField] int[] m_WaterTemperature = new int[WaterTemperatureTypeNum];

		public int getWaterTemperature( GameManager.WaterTemperatureType type ) {
			return m_WaterTemperature[(int)type];
		}
	}

	[System.Serializable]
	public class CourseData {
		[SerializeField] SeasonData[] m_SeasonData = new SeasonData[5];
		public SeasonData getSeasonData( GameManager.Season seasonType ) {
			return m_SeasonData[(int)seasonType];
		}
	}

	[SerializeField] CourseData[] m_CourseTbl = new CourseData[10];


	public CourseData getCourseData( GameManager.CourseType courseType ) {
		return m_CourseTbl[(int)courseType];
	}
}
