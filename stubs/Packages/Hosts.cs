// Plain stand-ins for two host packages that are not rebuilt: the ZenFulcrum track system and the PlayMaker state machine.
using System;
using UnityEngine;

namespace ZenFulcrum.Track
{
	public class Track : MonoBehaviour { }

	public class TrackCart : MonoBehaviour
	{
		/// <summary>The track the cart rides on.</summary>
		public Track CurrentTrack;
	}
}

namespace HutongGames.PlayMaker
{
	public enum ActionCategory { Animation }

	[AttributeUsage(AttributeTargets.Class)] public class ActionCategoryAttribute : Attribute { public ActionCategoryAttribute(ActionCategory category) { } }
	[AttributeUsage(AttributeTargets.All)] public class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RequiredFieldAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class CheckForComponentAttribute : Attribute { public CheckForComponentAttribute(Type type) { } }

	public class FsmString
	{
		public string Value;
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}

	public class FsmBool
	{
		public bool Value;
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}

	/// <summary>A target object; none means the state machine's owner.</summary>
	public class FsmOwnerDefault
	{
		public GameObject GameObject;
	}

	public class Fsm
	{
		public GameObject Owner;
		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault target) { return target == null || target.GameObject == null ? Owner : target.GameObject; }
	}

	public abstract class FsmStateAction
	{
		public Fsm Fsm;
		public bool Finished;
		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public void Finish() { Finished = true; }
	}
}

namespace HutongGames.PlayMaker.Actions
{
	public abstract class BaseAnimationAction : FsmStateAction
	{
		protected Animation animation;

		/// <summary>Keeps the target's Animation; false when it has none.</summary>
		protected bool UpdateCache(GameObject go)
		{
			animation = go == null ? null : go.GetComponent<Animation>();
			return animation != null;
		}
	}
}
