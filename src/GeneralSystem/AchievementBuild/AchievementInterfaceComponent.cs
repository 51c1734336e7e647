/*
 * Empty MonoBehaviour with no fields and no behaviour.
 */
using System.Numerics;
using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Quaternion = UnityEngine.Quaternion;
using Vector3 = UnityEngine.Vector3;

namespace RaldaLor.Scripts.GeneralSystem.AchievementBuild
{
    public class AchievementInterfaceComponent : MonoBehaviour
    {
    }
}
