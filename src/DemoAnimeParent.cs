/*
 * Dresses the demo figures and colours their boats when the demo scene starts, and lets
 * DemoManager move the whole rig for each course. Start reads DemoManager.NpcCount, which
 * DemoManager sets in its Awake, so the count is ready before Start runs. Boats come from the
 * player's equipped boat and from mission NPC data or tournament replay data.
 */
using UnityEngine;

public class DemoAnimeParent : MonoBehaviour {

    /// <summary>
    /// ディレクターボードの親子関係を設定しているテーブル
    /// </summary>
    [SerializeField]
    private DemoAnimeParentTbl m_ParentInfoTable;
    /// <summary>
    /// デモ演出用プレイヤー
    /// </summary>
    [SerializeField]
    private DemoPlayer[] m_DemoPlayer;

    // Use this for initialization
    void Start () {
        // Adds one for the player in slot 0; for example, NpcCount 2 gives 3 figures, so
        // m_DemoPlayer needs at least NpcCount + 1 entries.
        int npcCount = Singleton<DemoManager>.Instance.NpcCount + 1;
        for (int i = 0; i < npcCount; i++) {
            m_DemoPlayer[i].ChangeDressTexture(i);
        }

        setBoatTextureChange(0,Singleton<GameManager>.Instance.PlayerData.getEquipBoat());
        NPCInfoTbl npcInfoTable = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType());
        MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
        int fishIndex = 0;
        // Two figures means one NPC; the game status decides where its boat comes from, and
        // statuses other than Mission, VS or Tournament leave the NPC boat unchanged.
        if (npcCount == 2)
        {
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
            {
                setBoatTextureChange(1, (BoatManager.BoatType)npcInfoTable.getFishInfo(missionInfo.npcDataNum[0].npcActorNum).npcBoatNumber);
            }
            else if(Singleton<GameManager>.Instance.GameStatus==GameManager.GameStatusNum.Tournament)
            {
                // Tournament NPCs are found through the stored NpcAId and NpcBId indexes into the
                // replay data, not by slot number.
                fishIndex = Singleton<GameManager>.Instance.NpcAId;
                setBoatTextureChange(1, (BoatManager.BoatType)Singleton<GameManager>.Instance.TournamentReplayDataNpc[fishIndex].AvatarBoat);
            }
        }
        else if (npcCount == 3) {
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
            {
                setBoatTextureChange(1, (BoatManager.BoatType)npcInfoTable.getFishInfo(missionInfo.npcDataNum[0].npcActorNum).npcBoatNumber);
                setBoatTextureChange(2, (BoatManager.BoatType)npcInfoTable.getFishInfo(missionInfo.npcDataNum[1].npcActorNum).npcBoatNumber);
            }
            else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
            {
                fishIndex = Singleton<GameManager>.Instance.NpcAId;
                setBoatTextureChange(1, (BoatManager.BoatType)Singleton<GameManager>.Instance.TournamentReplayDataNpc[fishIndex].AvatarBoat);
                fishIndex = Singleton<GameManager>.Instance.NpcBId;
                setBoatTextureChange(2, (BoatManager.BoatType)Singleton<GameManager>.Instance.TournamentReplayDataNpc[fishIndex].AvatarBoat);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// ディレクターボートの親座標を変更する
    /// </summary>
    /// <param name="course">コースのインデックス</param>
    /// <param name="anime">NPCの数</param>
    public void updateParentPosition(int course,int anime)
    {
        // Picks the course's entry, then the pose indexed by NPC count, so each course entry needs
        // a pose for every count that is used.
        DemoAnimeParentTbl.DemoAnimeParentInfo info = m_ParentInfoTable.getDemoAnimeParentInfoTbl(course);
        this.gameObject.transform.position = info.m_ParentData[anime].ParentPosition;
        this.gameObject.transform.eulerAngles = info.m_ParentData[anime].ParentRotation;
    }

    /// <summary>
    /// プレイヤーのボート色変更
    /// </summary>
    /// <param name="index"></param>
    /// <param name="boatType"></param>
    /// <returns></returns>
    public bool setBoatTextureChange(int index,BoatManager.BoatType boatType)
    {
        bool isLoad = false;
        int num = (int)boatType;

        // Uses a two-digit zero-padded name; for example, BoatType value 3 loads boat/boat_03 from
        // a Resources folder.
        Texture boatImage = (Texture)Resources.Load("boat/boat_" + num.ToString("D2"));
        // A missing texture gives null, so the method returns false and the boat keeps its current
        // look.
        if (boatImage)
        {
            // The boat mesh is expected on the figure's parent transform; Renderer.material gives
            // that renderer its own material copy, so other boats that share the material are not
            // recoloured.
            m_DemoPlayer[index].transform.parent.GetComponent<MeshRenderer>().material.mainTexture = boatImage;
            isLoad = true;
        }
        return isLoad;
    }
}
