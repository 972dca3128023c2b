/*
 * Builds a demo figure's look: ChangeDressTexture loads a face model from Resources, attaches it
 * to the body and sets the face and clothes textures. Slot 0 uses the player's equipped face and
 * clothes through DressInfoTbl; other slots use tournament replay NPC avatars or the mission's NPC
 * table entries. DemoAnimeParent calls it once per figure when the scene starts.
 */
using UnityEngine;

/// <summary>
/// デモ演出用プレイヤー
/// </summary>
public class DemoPlayer : MonoBehaviour
{

    /// <summary>
    /// 服の外見情報
    /// </summary>
    [SerializeField]
    private DressInfoTbl m_DressInfoTbl;

    /// <summary>
    /// プレイヤーのの身体の大きさを摂りたいだけのTransform
    /// </summary>
    [SerializeField]
    private Transform m_PlayerBodyTrans;
    /// <summary>
    /// NPCの外見情報
    /// </summary>
    [SerializeField]
    private NPCFaceModelTbl m_NPCFaceModelTbl;
    /// <summary>
    /// 身体の親オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject m_Body;
    /// <summary>
    /// NPCの顔を入れるオブジェクト
    /// </summary>
    private GameObject m_Face;
    /// <summary>
    /// 体のAnimator
    /// </summary>
    private Animator m_BodyAnimator;
    /// <summary>
    /// 頭のAnimator
    /// </summary>
    private Animator m_FaceAnimator;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 服のテクスチャ変えるやーつ
    /// </summary>
    /// <param name="num">0番目はプレイヤー 1～2番目はNPC</param>
    public void ChangeDressTexture(int num)
    {
        // Nothing is done unless the body transform is assigned.
        if (m_PlayerBodyTrans)
        {
            if (num == 0)
            {
                int faceId = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
                int clothesId = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
                // Spawned at the world origin and then reparented; assigning transform.parent
                // keeps the world pose, so the local position and rotation are zeroed next to
                // place the head on the body.
                GameObject head = Instantiate(Resources.Load<GameObject>("Face/" + m_DressInfoTbl.getDressInfo(faceId).faceUseModel), Vector3.zero, Quaternion.Euler(0, 0, 0));
                head.transform.parent = m_PlayerBodyTrans.transform;
                head.transform.localPosition = Vector3.zero;
                head.transform.localRotation = Quaternion.Euler(0, 0, 0);
                // The skinned mesh is found as the child named "orj_ctr:" plus the model name, so
                // each face prefab's mesh must follow that naming.
                head.transform.Find("orj_ctr:" + m_DressInfoTbl.getDressInfo(faceId).faceUseModel).GetComponent<SkinnedMeshRenderer>().material.mainTexture = (Texture)Resources.Load("Texture/Face/" + m_DressInfoTbl.getDressInfo(faceId).faceTexturePath);
                // Player clothes go on the body mesh under m_PlayerBodyTrans, while the NPC slots
                // below use m_Body.
                m_PlayerBodyTrans.Find("orj_ctr:bass3_pl_body00").GetComponent<SkinnedMeshRenderer>().material.mainTexture = (Texture)Resources.Load("Texture/Clothes/" + m_DressInfoTbl.getDressInfo(clothesId).bodyTexturePath);
                m_FaceAnimator = head.GetComponent<Animator>();
                m_BodyAnimator = m_Body.GetComponent<Animator>();
                // Only the player slot starts the Wait state; the NPC branches just fetch the
                // animators.
                m_FaceAnimator.Play("Wait");
                m_BodyAnimator.Play("Wait");
            }
            else if (num != 0)
            {
                if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
                {
                    int face = 0;
                    int cloth = 0;
                    // Slot 1 takes NpcAId and slot 2 takes NpcBId, matching the boats that
                    // DemoAnimeParent sets.
                    if (num == 1)
                    {
                        int tID = Singleton<GameManager>.Instance.NpcAId;
                        face = Singleton<GameManager>.Instance.TournamentReplayDataNpc[tID].AvatarFace;
                        cloth = Singleton<GameManager>.Instance.TournamentReplayDataNpc[tID].AvatarBody;
                    }
                    else
                    {
                        int tID = Singleton<GameManager>.Instance.NpcBId;
                        face = Singleton<GameManager>.Instance.TournamentReplayDataNpc[tID].AvatarFace;
                        cloth = Singleton<GameManager>.Instance.TournamentReplayDataNpc[tID].AvatarBody;
                    }
                    m_Face = Instantiate(Resources.Load<GameObject>("Face/" + m_NPCFaceModelTbl.getFaceModelTbl(face).faceUseModel), Vector3.zero, Quaternion.Euler(0, 0, 0));
                    m_Face.transform.parent = m_Body.transform;
                    m_Face.transform.localPosition = Vector3.zero;
                    m_Face.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    // Tournament textures are built from the avatar numbers; for example, face 4
                    // loads Texture/Face/bass3_man_face04 and body 12 loads
                    // Texture/Clothes/bass3_man_body12.
                    m_Face.transform.Find("orj_ctr:" + m_NPCFaceModelTbl.getFaceModelTbl(face).faceUseModel).GetComponent<SkinnedMeshRenderer>().material.mainTexture = (Texture)Resources.Load("Texture/Face/" + "bass3_man_face" + face.ToString("D2"));
                    m_Body.transform.Find("orj_ctr:bass3_pl_body00").GetComponent<SkinnedMeshRenderer>().material.mainTexture = (Texture)Resources.Load("Texture/Clothes/" + "bass3_man_body" + cloth.ToString("D2"));
                    m_FaceAnimator = m_Face.GetComponent<Animator>();
                    m_BodyAnimator = m_Body.GetComponent<Animator>();
                }
                else
                {
                    MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
                    // With no mission NPCs nothing is built, and this figure keeps its default
                    // look.
                    if (missionInfo.npcDataNum.Length != 0)
                    {
                        // Turns the slot number into a zero-based npcDataNum index; for example,
                        // slot 2 reads npcDataNum[1], so the slot must not exceed the NPC count.
                        num -= 1;
                        // The NPC entry is looked up in the current course's table by the
                        // mission's actor number.
                        NPCInfoTbl.NPCInfo npcInfo = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType()).getFishInfo(missionInfo.npcDataNum[num].npcActorNum);
                        m_Face = Instantiate(Resources.Load<GameObject>("Face/" + npcInfo.faceUseModel), Vector3.zero, Quaternion.Euler(0, 0, 0));
                        m_Face.transform.parent = m_Body.transform;
                        m_Face.transform.localPosition = Vector3.zero;
                        m_Face.transform.localRotation = Quaternion.Euler(0, 0, 0);
                        m_Face.transform.Find("orj_ctr:" + npcInfo.faceUseModel).GetComponent<SkinnedMeshRenderer>().material.mainTexture = (Texture)Resources.Load("Texture/Face/" + npcInfo.faceTexturePath);
                        m_Body.transform.Find("orj_ctr:bass3_pl_body00").GetComponent<SkinnedMeshRenderer>().material.mainTexture = (Texture)Resources.Load("Texture/Clothes/" + npcInfo.bodyTexturePath);
                        m_FaceAnimator = m_Face.GetComponent<Animator>();
                        m_BodyAnimator = m_Body.GetComponent<Animator>();
                    }
                }
            }
        }
    }

}
