// Stand-in for the 2D Toolkit's tk2dBaseSprite: the common part of its sprite components.
// There is no art here: it keeps the sprite's name, colour and scale, and a size for its bounds.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] protected string m_SpriteName = "";
	[SerializeField] protected Color m_Color = Color.white;
	[SerializeField] protected Vector3 m_Scale = Vector3.one;
	// 絵の大きさ（スケール 1 のとき）。絵が無いので既定値、シーンで変えられる
	[SerializeField] protected Vector2 m_SpriteSize = new Vector2(64f, 64f);

	private readonly tk2dSpriteDefinition mDefinition = new tk2dSpriteDefinition();
	private BoxCollider mBoxCollider;

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	public Vector3 scale
	{
		get { return m_Scale; }
		set { m_Scale = value; }
	}

	/// <summary>今表示しているスプライト（名前だけ）</summary>
	public tk2dSpriteDefinition CurrentSprite
	{
		get
		{
			mDefinition.name = m_SpriteName;
			return mDefinition;
		}
	}

	/// <summary>当たり判定。無ければ付ける</summary>
	public BoxCollider boxCollider
	{
		get
		{
			if (mBoxCollider == null)
			{
				mBoxCollider = GetComponent<BoxCollider>();
				if (mBoxCollider == null)
				{
					mBoxCollider = gameObject.AddComponent<BoxCollider>();
				}
			}
			return mBoxCollider;
		}
	}

	/// <summary>スプライトを名前で切り替える（名前をそのまま持つ）</summary>
	public void SetSprite(string spriteName)
	{
		m_SpriteName = spriteName;
	}

	/// <summary>ローカル座標での範囲：絵の大きさ×スケール、中心は原点</summary>
	public Bounds GetBounds()
	{
		Vector3 size = new Vector3(Mathf.Abs(m_SpriteSize.x * m_Scale.x), Mathf.Abs(m_SpriteSize.y * m_Scale.y), 0f);
		return new Bounds(Vector3.zero, size);
	}
}
