/*
 * Each frame after Update, holds this tk2d sprite against the screen edge chosen by fitDirect. It
 * compares the world position with half the screen size in pixels minus half the sprite's bounds.
 */
using UnityEngine;

/// <summary>
/// ゲームウィンドウからはみ出さないようにする
/// </summary>
public class FitWallUI : MonoBehaviour {

    /// <summary>
    /// Fetched in Start; LateUpdate relies on it being set.
    /// </summary>
    private tk2dSprite mySprite;

    [SerializeField]
    private Direction fitDirect = Direction.Left;

    enum Direction
    {
        Right,
        Down,
        Left,
        Up
    }

    void Start()
    {
        mySprite = this.gameObject.GetComponent<tk2dSprite>();
    }

    //Updateを呼んだ後に更新
    void LateUpdate()
    {
        Vector3 pos = Vector3.zero;
        switch (fitDirect)
        {
            case Direction.Right:
                // Screen.width / 2 is integer division. With width 1024 and a sprite 100 wide, any
                // x below 462 is set to 462, keeping the sprite at the right edge.
                if (this.gameObject.transform.position.x 
                    < Screen.width / 2 - mySprite.GetBounds().size.x / 2)
                {
                    pos = this.gameObject.transform.position;
                    pos.x = Screen.width / 2 - mySprite.GetBounds().size.x / 2;
                    this.gameObject.transform.position = pos;
                }
                break;
            case Direction.Down:
                // Any y above the bottom limit is lowered to it, pinning the sprite to the bottom
                // edge.
                if (this.gameObject.transform.position.y 
                    > -Screen.height / 2 + mySprite.GetBounds().size.y / 2)
                {
                    pos = this.gameObject.transform.position;
                    pos.y = - Screen.height / 2
                        + mySprite.GetBounds().size.y / 2;
                    this.gameObject.transform.position = pos;
                }
                break;
            case Direction.Left:
                // Any x right of the left limit is moved onto it, pinning the sprite to the left
                // edge.
                if (this.gameObject.transform.position.x
                    > -Screen.width / 2 + mySprite.GetBounds().size.x / 2)
                {
                    pos = this.gameObject.transform.position;
                    pos.x = -Screen.width / 2
                        + mySprite.GetBounds().size.x / 2;
                    this.gameObject.transform.position = pos;
                }
                break;
            case Direction.Up:
                // Any y below the top limit is raised to it, pinning the sprite to the top edge.
                if (this.gameObject.transform.position.y 
                    < Screen.height / 2 - mySprite.GetBounds().size.y / 2)
                {
                    pos = this.gameObject.transform.position;
                    pos.y = Screen.height / 2 - mySprite.GetBounds().size.y / 2;
                    this.gameObject.transform.position = pos;
                }
                break;
            default:
                break;
        }

    }
}
