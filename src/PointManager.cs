using UnityEngine;

/// <summary>
/// ヒントポイントを管理するクラス（SystemManager が保持する）。
/// </summary>
public class PointManager : MonoBehaviour
{
}
