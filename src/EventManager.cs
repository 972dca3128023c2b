/// <summary>
/// アプリ全体で使用するイベントリレーシステム管理クラス.
/// </summary>
using UnityEngine;
using System.Collections.Generic;

public class EventManager : Singleton<EventManager> {
    // EventTypeからMethod名へのマップ.
    // 1つのTypeに対して複数のMethodが対応している場合がある.
    private Dictionary<int, HandleEvent> mEventTable;
    
    // デフォルトのEventタイプマップサイズ.
    private const int DefaultTableSize = 128;

    public delegate bool HandleEvent(BaseEventData eventData);

    void Awake() {
        // Each duplicate destroys its GameObject before touching the table. Only the singleton
        // instance builds the table and survives scene loads.
        if(this != Singleton<EventManager>.Instance) {
            Destroy(this.gameObject);
            return;
        }
        mEventTable = new Dictionary<int, HandleEvent>(DefaultTableSize);
        DontDestroyOnLoad(this.gameObject);
    }

    // ハンドラを追加.
    public bool AddHandler(int eventType, HandleEvent handler) {
        if(mEventTable.ContainsKey(eventType)) {
            // Handlers combine into one multicast delegate. Adding the same handler twice makes it
            // run twice, and it then needs two removals.
            mEventTable[eventType] += handler;
        }
        else {
            mEventTable[eventType] = handler;
        }
        return true;
    }

    // ハンドラを削除.
    public bool RemoveHandler(int eventType, HandleEvent handler) {
        if(!mEventTable.ContainsKey(eventType)) {
            Debug.LogError(eventType + " is not exist.");
            return false;
        }

        // Removing a handler takes away its last occurrence. When none are left, the key is
        // dropped, so TriggerEvent reports that no listener exists.
        mEventTable[eventType] -= handler;

        if(mEventTable[eventType] == null) {
            mEventTable.Remove(eventType);
        }
        return true;
    }

    // イベント発火.
    public bool TriggerEvent(BaseEventData eventData) {
        int type = eventData.Type;

        // An event type with no registered handlers is only logged, and the method returns false.
        if(!mEventTable.ContainsKey(type)) {
            Singleton<DebugManager>.Instance.DebugLog("no listener EventType." + eventData.TypeName);
            return false;
        }

        HandleEvent handler = (HandleEvent)mEventTable[type];
        // With several handlers, all of them run, but the value returned is the last handler's
        // result.
        return handler(eventData);
    }
}
