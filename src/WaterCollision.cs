using UnityEngine;

/// <summary>
/// 水面のコリジョン。ルアーは "Water" タグの付いたこのオブジェクトに当たって着水する。
/// </summary>
public class WaterCollision : MonoBehaviour
{
	void Awake()
	{
		// 着水判定はタグで行われるので、水面として必ずタグを付けておく
		gameObject.tag = "Water";
	}
}
