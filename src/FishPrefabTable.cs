/*
 * Holds the inspector-set Fish prefab array, indexed by FishType value elsewhere.
 */
using UnityEngine;

/// <summary>
/// 魚のプレハブ管理するスクリプト
/// </summary>
public class FishPrefabTable : MonoBehaviour
{
    [SerializeField, Header("魚のプレハブ")]
    private Fish[] m_FishPrefab;

    public Fish[] FishPrefab
    {
        get { return m_FishPrefab; }
    }
}
