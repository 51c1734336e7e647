/*
 * Component exposing NextOption and PriorOption, both with empty bodies.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace RaldaLor.Scripts.GeneralSystem.InputPlayerBuild.Actions.LeftAndRightActions
{
	public class LeftAndRightActionsIndex : MonoBehaviour
	{
		public void NextOption()
		{
		}

		public void PriorOption()
		{
		}
	}
}
