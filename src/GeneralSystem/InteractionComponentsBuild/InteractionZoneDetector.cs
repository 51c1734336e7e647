/*
 * Reports when a collider whose tag passes Helpers.VerifiedString against the entities list enters
 * or leaves this object's trigger. DetectedEntities is raised with true on enter and false on
 * exit, along with idZone.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
	public class InteractionZoneDetector : MonoBehaviour
	{
		#region Variables

		[TagSelector,SerializeField] private string[] entities;
		[SerializeField] private int idZone;
		
		public event Action<bool,int> DetectedEntities;
		#endregion Variables

		#region Private Methods

		private void OnTriggerEnter(Collider other)
		{
			if(Helpers.VerifiedString(entities,other.tag)) Active(true);
		}

		private void OnTriggerExit(Collider other)
		{
			if(Helpers.VerifiedString(entities, other.tag))
				Active(false);
		}

		private void Active(bool state)
		{
			DetectedEntities?.Invoke(state, idZone);
		}
		#endregion Private Methods

	}
}
