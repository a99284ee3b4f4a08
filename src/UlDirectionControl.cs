/*
 * When m_UseRelativeRotation is on, sets the world rotation each frame to the parent's local
 * rotation captured at Start, so it doesn't turn with the parent.
 */
using UnityEngine;

    public class UlDirectionControl : MonoBehaviour
    {
        public bool m_UseRelativeRotation = true;
        private Quaternion m_RelativeRotation;

        void Start()
        {
            m_RelativeRotation = this.transform.parent.localRotation;
        }

        void Update()
        {
            if (m_UseRelativeRotation)
                this.transform.rotation = m_RelativeRotation;
        }
    }
