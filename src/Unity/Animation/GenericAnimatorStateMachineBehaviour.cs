/*
 * Base for animator state behaviours that run a single Execute hook when a state is entered, left,
 * or both, as the serialized flag set chooses. A caller passes a context object through
 * Initialize, which subclasses read from m_classInstance, with m_bInitialized marking that it was
 * set. The enter and exit paths do not check m_bInitialized, so Execute can run before Initialize
 * and see null and false.
 */
using System;
using UnityEngine;

using WelroRix.Extensions;

namespace WelroRix.Unity.Animation
{
    public abstract class GenericAnimatorStateMachineBehaviour<T> : StateMachineBehaviour where T : class
    {
        /// <summary>
        /// Each value is a separate bit, so both can be set at once: a value of 3 means enter and
        /// exit.
        /// </summary>
        [Flags]
        public enum StateEvent
        {
            OnEnter = 1 << 0,
            OnExit = 1 << 1
        }

        /// <summary>
        /// Defaults to entering only.
        /// </summary>
        [SerializeField]
        private StateEvent m_eStateEvent = StateEvent.OnEnter;

        protected T m_classInstance;
        protected bool m_bInitialized;

        //==================================
        // Abstract Methods
        //==================================
        protected abstract void Execute(Animator animator, AnimatorStateInfo stateInfo, int layerIndex);

        //==================================
        // Methods
        //==================================
        public void Initialize(T _classInstance)
        {
            m_classInstance = _classInstance;
            m_bInitialized = true;
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (EnumHelper.bHasFlag((int)m_eStateEvent, (int)StateEvent.OnEnter) == false)
            {
                return;
            }

            // The enter and exit paths call the same Execute, so a subclass that handles both must
            // tell them apart from stateInfo or its own state.
            Execute(animator, stateInfo, layerIndex);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (EnumHelper.bHasFlag((int)m_eStateEvent, (int)StateEvent.OnExit) == false)
            {
                return;
            }

            Execute(animator, stateInfo, layerIndex);
        }
    }
}
