/*
 * Restricts a named animation so it plays only on one bone and, optionally, that bone's children.
 * On entering the state it resolves the target GameObject, has UpdateCache check it, looks up the
 * animation state, finds the bone by path below the target, adds the mixing transform and finishes
 * at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Animation)]
	[Tooltip("Play an animation on a subset of the hierarchy. E.g., A waving animation on the upper body.")]
	public class AddMixingTransform : BaseAnimationAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Animation))]
		[Tooltip("The GameObject playing the animation.")]
		public FsmOwnerDefault gameObject;

		[RequiredField]
		[Tooltip("The name of the animation to mix. NOTE: The animation should already be added to the Animation Component on the GameObject.")]
		public FsmString animationName;

		[RequiredField]
		[Tooltip("The mixing transform. E.g., root/upper_body/left_shoulder")]
		public FsmString transform;

		[Tooltip("If recursive is true all children of the mix transform will also be animated.")]
		public FsmBool recursive;

        public override void Reset()
		{
			gameObject = null;
			animationName = string.Empty;
			transform = string.Empty;
			// Defaults to animating the whole subtree under the mixing bone.
			recursive = true;
		}

        public override void OnEnter()
		{
			DoAddMixingTransform();
			
			Finish();
		}

		void DoAddMixingTransform ()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			// Stops quietly when UpdateCache returns false for the target.
			if (!UpdateCache(go)) {
				return;
			}

			AnimationState animationState = animation[animationName.Value];
			// An animation name not yet added to the Animation component leaves the action a
			// no-op.
			if (animationState == null) {
				return;
			}
			
			// The path is slash-separated and relative to the target, such as root/upper_body.
			Transform bone = go.transform.Find(transform.Value);
			animationState.AddMixingTransform(bone, recursive.Value);
		}
	}
}
