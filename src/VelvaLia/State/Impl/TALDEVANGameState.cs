/*
 * Abstract base for game states, with empty per-frame hooks for subclasses to override. OnEnter
 * and OnExit toggle Active, so overrides should call the base versions to keep the flag accurate.
 */
using UnityEngine;
using VelvaLia.Signals.Api;
using VelvaLia.State.Api;
using VelvaLia.Factory.Impl;
using VelvaLia.Util.Impl;

namespace VelvaLia.State.Impl {
    public abstract class TALDEVANGameState : IESPGameState {
        
        protected bool m_active;
        protected string m_stateName = string.Empty;

        public bool Active {
            get {
                return m_active;
            }
        }

        public string StateName {
            get {
                return m_stateName;
            }
        }


        public virtual void Initialize() {
            // Uses the concrete subclass name, so a subclass MenuState reports "MenuState". Until
            // this runs, the name stays empty.
            m_stateName = GetType().Name;
        }

        public virtual void OnEnter() {
            m_active = true;
        }

        public virtual void Update() {
        }
        
        public virtual void FixedUpdate() {
        }

        public virtual void LateUpdate() {
        }

        public virtual void OnExit() {
            m_active = false;
        }
    }
}
