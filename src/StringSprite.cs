/*
 * Lays out each configured group of tk2d sprites in a row along x, centred on the group's mark
 * point. SetAligned walks every group, and SetCenterAligned does a two-pass layout that skips
 * missing, inactive or unrendered sprites.
 */
using UnityEngine;

public class StringSprite : MonoBehaviour {

    [System.Serializable]
    private class StringSpriteData
    {
        [SerializeField]
        public tk2dSprite[] descriptionLine;
        [SerializeField]
        public Transform descriptionLinePoint;
    }

    [SerializeField]
    private StringSpriteData[] stringSpriteData;
 
    public void SetAligned()
    {
        foreach (var x in stringSpriteData)
        {
            SetCenterAligned(x.descriptionLine, x.descriptionLinePoint.localPosition);
        }
    }

    /// <summary>
    /// The first pass sums the widths of the sprites that will be placed. The second pass puts each
    /// sprite's centre half its width past a running left edge. Example: with mark x 10 and widths
    /// 4 and 2, the total is 6 and the left edge 7, so the centres are 9 and 12 and the row spans 7
    /// to 13. Only x changes; y and z keep their values.
    /// </summary>
    private void SetCenterAligned(tk2dSprite [] target_sprite, Vector3 markPoint)
    {
        float xPos = markPoint.x;
        float all = 0;
        foreach (var x in target_sprite)
        {
            if(!x)
            {
                continue;
            }

            if (!x.gameObject.activeInHierarchy)
            {
                continue;
            }

            if (!x.gameObject.GetComponent<Renderer>().enabled)
            {
                continue;
            }

            all+=x.GetBounds().size.x;
        }
        xPos-=(all/2);
        foreach (var x in target_sprite)
        {
            if(!x)
            {
                continue;
            }
            
            if (!x.gameObject.activeInHierarchy)
            {
                continue;
            }

            if (!x.gameObject.GetComponent<Renderer>().enabled)
            {
                continue;
            }

            x.gameObject.transform.localPosition = new Vector3(x.GetBounds().size.x/2 + xPos, x.gameObject.transform.localPosition.y, x.gameObject.transform.localPosition.z);
            xPos += x.GetBounds().size.x;

        }
    }
}
