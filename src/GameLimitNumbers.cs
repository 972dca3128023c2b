/*
 * Turns a time in seconds into a three-digit minutes-and-seconds number (minutes × 100 + seconds)
 * for the time counter, and passes stroke counts straight to the stroke counter.
 */
using UnityEngine;

//==================
//ゲームの制限用数字用
//==================
public class GameLimitNumbers : MonoBehaviour {

  [SerializeField]
  private tk2dSprite titleSprite;

  [SerializeField]
  private NumberCounter timeNumbers;
  [SerializeField]
  private NumberCounter strokeNumbers;

  [SerializeField]
  private string timeTitleSpriteName;
  [SerializeField]
  private string strokeTitleSpriteName;

  [SerializeField]
  private GameObject timeComma;

  //分秒ミリ秒を加工して３けたの数字に変換する
  public void SetTime(float time) {
    float minute = time / 60;
    float second = time % 60; 

    // The minute value is cast to int before the multiply, so 125.7 s gives minute 2, second 5 and
    // num 205.
    int num = (int)minute*100 + (int)second;

    timeNumbers.SetNum( num );
  }

  public void SetClearTime(float time, float timeLimit) {
    float restTime = timeLimit - time;
    float minute = restTime / 60;
    float second = restTime % 60; 

    int num = (int)minute*100 + (int)second;

    // The remaining time is packed the same way and then raised by one, so 75.5 s left gives 115 +
    // 1 = 116.
    timeNumbers.SetNum( num +1);
  }

  public void SetStroke(int num) {
    strokeNumbers.SetNum( num );
  }

}
