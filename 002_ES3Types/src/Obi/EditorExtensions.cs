/*
 * Three components that each require an ObiActor on the same GameObject and keep a private
 * reference to it; ColorFromVelocity also exposes a float and ColorRandomizer a Gradient for
 * setting in the Inspector.
 */
using UnityEngine;

namespace Obi
{
    /// <summary>
    /// RequireComponent makes Unity add an ObiActor when this component is added in the editor, so
    /// the GetComponent lookup below has something to find.
    /// </summary>
    [RequireComponent(typeof(ObiActor))]
    public class ColorFromPhase : MonoBehaviour
    {
    
        #region Variables
		
        private ObiActor actor;
	
        #endregion
    
        #region MyRegion
		
        private void Awake()
        {
            actor = GetComponent<ObiActor>();
        }

        private void LateUpdate()
        {

        }

        #endregion
    }

    [RequireComponent(typeof(ObiActor))]
    public class ColorFromVelocity : MonoBehaviour
    {
    
        #region Variables
		
        public float sensibility;
	
        private ObiActor actor;
	
        #endregion
    
        #region MyRegion
		
        private void Awake()
        {
            actor = GetComponent<ObiActor>();
        }
        
        public void OnEnable()
        {
            
        }
        
        private void LateUpdate()
        {

        }
        
        #endregion
    }

    [RequireComponent(typeof(ObiActor))]
    public class ColorRandomizer : MonoBehaviour
    {
    
        #region Variables
		
        private ObiActor actor;
    
        public Gradient gradient;
	
        #endregion
    
        #region MyRegion
		
        /// <summary>
        /// Unlike the other two components, the reference is assigned in Start, so it stays null
        /// until this component's first enabled frame begins.
        /// </summary>
        private void Start()
        {
            actor = GetComponent<ObiActor>();
        }
	
        #endregion
    }
}
