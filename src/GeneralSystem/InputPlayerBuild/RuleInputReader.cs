/*
 * Component with no fields, methods or Unity callbacks.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InputPlayerBuild
{
	public class RuleInputReader : MonoBehaviour
	{
		#region Unity Callbacks

		
		#endregion Unity Callbacks
	}
}
