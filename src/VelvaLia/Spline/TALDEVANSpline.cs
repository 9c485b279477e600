using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLia.Spline
{
    [ExecuteInEditMode]
    public class TALDEVANSpline : MonoBehaviour
    {
        
        #region Constants
        //! This node index is the edit plane sibling index.
        public const int kEditPlaneSibling = 0;
        //! This node index is the branch root sibling index.
        public const int kBranchRootSibling = 1;
        //! This node index is the triggers sibling index.
        public const int kTriggerRootSibling = 2;
        //! This node index is the rotation nodes sibling index.
        public const int kRotationRootSibling = 3;
        //! This node index is the scale nodes sibling index.
        public const int kScaleRootSibling = 4;
        //! This node index is the anchor nodes sibling index.
        public const int kAnchorRootSibling = 5;
        //! This node index is the control points sibling index.
        public const int kControlPointsSibling = 6;
        
        //! Starting point/capping point name.
        public const string kStartPointName = "Start";
        //! Ending point/capping point name.
        public const string kEndPointName = "End";


        public const int kCurrentVersionMajor = 3;

        public const int kCurrentVersionMinor = 1;

        public const int kCurrentVersionRevision = 0;
        #endregion Constants
        

        #region Editor
        //! Control over the spline editor's code flow.
        public enum SplineEditMode
        {
            Standard,
            Pro
        } //! SplineEditMode

        //! Flags to indicate the plane edited/snapped to.
        public enum Plane
        {
            X,
            Y,
            Z
        } //! Plane

        //! Is the render foldout open.
        [SerializeField]
        bool m_editorRenderFoldout = true;
        //! Is the render foldout open.
        public bool RenderFoldout
        {
            get { return m_editorRenderFoldout; }
            set { m_editorRenderFoldout = value; }
        }


        //! Is the editor foldout open.
        [SerializeField]
        bool m_editorEditorFoldout = true;
        //! Is the editor foldout open.
        public bool EditorFoldout
        {
            get { return m_editorEditorFoldout; }
            set { m_editorEditorFoldout = value; }
        }

        //! Is the setup foldout open.
        [SerializeField]
        bool m_editorSetupFoldout = true;
        //! Is the setup foldout open.
        public bool SetupFoldout
        {
            get { return m_editorSetupFoldout; }
            set { m_editorSetupFoldout = value; }
        }
      
        //! Current spline edit mode state.
        [SerializeField]
        SplineEditMode m_editorEditMode = SplineEditMode.Standard;
        //! Current spline edit mode state.
        public SplineEditMode EditMode
        {
            get { return m_editorEditMode; }
            set { m_editorEditMode = value; }
        }

        //! Are handles shown for this spline in pro edit mode?
        [SerializeField]
        bool m_editorShowPointHandles = true;
        //! Are handles shown for this spline in pro edit mode?
        public bool ShowPointHandles
        {
            get { return m_editorShowPointHandles; }
            set { m_editorShowPointHandles = value; }
        }
 
        [SerializeField]
        //! Are handles shown for this spline in pro edit mode?
        bool m_editorShowTriggerHandles = true;
        //! Are handles shown for this spline in pro edit mode?
        public bool ShowTriggerHandles
        {
            get { return m_editorShowTriggerHandles; }
            set { m_editorShowTriggerHandles = value; }
        }

        //! Always render the spline.
        [SerializeField]
        bool m_editorAlwaysRender = true;
        //! Always render the spline.
        public bool AlwaysRender
        {
            get { return m_editorAlwaysRender; }
            set { m_editorAlwaysRender = value; }
        }

        //! Visualization spline color.
        [SerializeField]
        Color m_editorSplineRenderColor = Color.white;
        //! Visualization spline color.
        public Color SplineRenderColor
        {
            get { return m_editorSplineRenderColor; }
            set { m_editorSplineRenderColor = value; }
        }

        //! Visualize the spline parameterization.
        [SerializeField]
        bool m_editorVisualizeParameterization = false;
        //! Visualize the spline parameterization.
        public bool VisualizeParameterization
        {
            get { return m_editorVisualizeParameterization; }
            set { m_editorVisualizeParameterization = value; }
        }

        //! Visualization parameterization spline color.
        [SerializeField]
        Color m_editorParamRenderColor = Color.white;
        //! Visualization parameterization spline color.
        public Color ParamRenderColor
        {
            get { return m_editorParamRenderColor; }
            set { m_editorParamRenderColor = value; }
        }

        //! Up vector used to compute the look rotation of the spline.
        [SerializeField]
        Vector3 m_editorSplineUp = Vector3.up;
        //! Up vector used to compute the look rotation of the spline.
        public Vector3 SplineUp
        {
            get { return m_editorSplineUp; }
            set { m_editorSplineUp = value; }
        }

        //! Which plane to snap new points/points being moved to.
        [SerializeField]
        Plane m_editorFlattenPlane;
        //! Which plane to snap new points/points being moved to.
        public Plane FlattenPlane
        {
            get { return m_editorFlattenPlane; }
            set { m_editorFlattenPlane = value; }
        }

        //! Recursively snap/flatten spline branches?
        [SerializeField]
        bool m_editorFlattenPlaneRecursive = false;
        //! Recursively snap/flatten spline branches?
        public bool FlattenPlaneRecursive
        {
            get { return m_editorFlattenPlaneRecursive; }
            set { m_editorFlattenPlaneRecursive = value; }
        }

        //! Planar snap height.
        [SerializeField]
        float m_editorFlattenHeight = 0;
        //! Planar snap height.
        public float FlattenHeight
        {
            get { return m_editorFlattenHeight; }
            set { m_editorFlattenHeight = value; }
        }

        //! Visual scaling of point/node handles.
        [SerializeField]
        float m_editorHandleSizeScale = 0.5f;
        //! Visual scaling of point/node handles.
        public float HandleSizeScale
        {
            get { return m_editorHandleSizeScale; }
            set { m_editorHandleSizeScale = value; }
        }

        //! Event t-value used by the editor.
        [SerializeField]
        float m_editorEventTVal = 0;
        //! Event t-value used by the editor.
        public float EventTVal
        {
            get { return m_editorEventTVal; }
            set { m_editorEventTVal = value; }
        }

        //! Automatically handle the endpoints.
        [SerializeField]
        bool m_editorAutoManageEndPoints = true;
        //! Automatically handle the endpoints.
        public bool AutoManageEndPoints
        {
            get { return m_editorAutoManageEndPoints; }
            set { m_editorAutoManageEndPoints = value; }
        }

        //! Do we lock the translations of the their local negative x, y, and z axes.
        [SerializeField]
        bool[] m_editorLockTransXYZ = new bool[3];
        //! Public access lock position transformation along the negative local spline axes.
        public bool[] LockTransXYZ
        {
            get { return m_editorLockTransXYZ; }
            set { m_editorLockTransXYZ = value; }
        }

        //! Do we lock the rotations about their R, P, and H axes.
        [SerializeField]
        bool[] m_editorLockRotRPH = new bool[3];
        //! Public access lock rotations about the local spline axes.
        public bool[] LockRotRPH
        {
            get { return m_editorLockRotRPH; }
            set { m_editorLockRotRPH = value; }
        }

        //! Do we want to add a point to the spline where a new spline control point falls on a specified plane.
        [SerializeField]
        bool m_editorAddPointAtPlane = true;
        //! Public access add a point on a configured plane on add new control points.
        public bool AddPointAtPlane
        {
            get { return m_editorAddPointAtPlane; }
            set { m_editorAddPointAtPlane = value; }
        }

        //! Do we want to add a point to the spline where a new spline control point collides with the scene?
        [SerializeField]
        bool m_editorAddPointAtCollision = true;
        //! Public access add a point where new control points intersect the scene.
        public bool AddPointAtCollision
        {
            get { return m_editorAddPointAtCollision; }
            set { m_editorAddPointAtCollision = value; }
        }

        //! Change the pivot of the spline to be the origin of the first control point.
        [SerializeField]
        bool m_editorAddPointAtPivot = true;
        //! Public access control over whether the spline pivot changes to the last control point or first.
        public bool AddPointAtPivot
        {
            get { return m_editorAddPointAtPivot; }
            set { m_editorAddPointAtPivot = value; }
        }

        //! Is this spline selected in the editor?
        bool m_editorSplineSelected = false;
        //! Public access to selected flag.
        public bool SplineSelected
        {
            get { return m_editorSplineSelected; }
            set { m_editorSplineSelected = value; }
        }

        //! Is this spline's parent selected in the editor?
        bool m_editorSplineChildSelected = false;
        //! Public access to selected flag.
        public bool SplineChildSelected
        {
            get { return m_editorSplineChildSelected; }
            set { m_editorSplineChildSelected = value; }
        }
        #endregion Editor

 
        #region Evaluation Models
        // Spline Interpolation modes.
        public enum SplineParameterization
        {
            Centripetal,
            Uniform,
            Chordal
        } //! SplineParameterization

        // How the control points are evenly divided up in the spline.
        [SerializeField]
        SplineParameterization m_parameterization = SplineParameterization.Centripetal;
        //! Interpolation mode.
        public SplineParameterization Parameterization
        {
            get { return m_parameterization; }
            set { m_parameterization = value; }
        }

        //! At initialization, calculate the length of the spline.
        [SerializeField]
        float m_length = 0;
        //! Public interface to query spline approximated length calculation.
        public float Length
        {
            get { return m_length; }
        }

        // Creation of the parameterized spline length can over shoot and find a sub spline instead of the correct one.
        [SerializeField]
        float m_lengthCalcStepT = 0.01f;
        //! Public interface to change the calculation steps when creating the parameterized distances.
        public float LengthCalcStepT
        {
            get { return m_lengthCalcStepT; }
            set { m_lengthCalcStepT = value; }
        }
        #endregion Evaluation Models


        [SerializeField]
        bool m_isLooped = false;
        //! Public interface into whether the spline should go from end to front again in a closed loop.
        public bool IsLooped
        {
            get { return m_isLooped; }
            set { m_isLooped = value; }
        }


        #region Hierarchy
        //! Root object holding the control points.
        [SerializeField]
        TALDEVANSplinePointRoot m_pointRoot;
        //! Root object holding the branch nodes.
        [SerializeField]
        TALDEVANSplineBranchNodeRoot m_branchRoot;
        //! Root object holding the trigger nodes.
        [SerializeField]
        TALDEVANSplineTriggerNodeRoot m_triggerRoot;
        //! Root object holding the rotation nodes.
        [SerializeField]
        TALDEVANSplineRotationNodeRoot m_rotationRoot;
        //! Root object holding the scale nodes.
        [SerializeField]
        TALDEVANSplineScaleNodeRoot m_scaleRoot;
        //! Root object holding the anchor nodes.
        [SerializeField]
        TALDEVANSplineAnchorNodeRoot m_anchorRoot;

        //! Control points of the spline, including the two end caps.
        [SerializeField]
        List<TALDEVANSplinePoint> m_ctrlPoints = new List<TALDEVANSplinePoint>();
        //! Branch nodes along the spline.
        [SerializeField]
        List<TALDEVANSplineBranchNode> m_branchNodes = new List<TALDEVANSplineBranchNode>();
        //! Trigger nodes along the spline.
        [SerializeField]
        List<TALDEVANSplineTriggerNode> m_triggerNodes = new List<TALDEVANSplineTriggerNode>();
        //! Scale nodes along the spline.
        [SerializeField]
        List<TALDEVANSplineBlendNode> m_scaleNodes = new List<TALDEVANSplineBlendNode>();
        //! Rotation nodes along the spline.
        [SerializeField]
        List<TALDEVANSplineBlendNode> m_rotationNodes = new List<TALDEVANSplineBlendNode>();
        //! Anchor nodes along the spline.
        [SerializeField]
        List<TALDEVANSplineAnchorNode> m_anchorNodes = new List<TALDEVANSplineAnchorNode>();
        #endregion Hierarchy


        #region Constructor
        //! Default constructor, initialize system.
        public TALDEVANSpline()
        {
            m_eventTriggers = new List<GameObject>();
        }
        #endregion Constructor


        void OnDestroy()
        {
            // A spline that hangs under a branch node removes itself from that node's branch list
            // when it is destroyed.
            if( transform.parent != null )
            {
                TALDEVANSplineBranchNode parentBranchNode = transform.parent.GetComponent<TALDEVANSplineBranchNode>();
                
                if( parentBranchNode != null )
                    parentBranchNode.RemoveBranch(this);
            }
        }


        #region Cleanup
        //! Initialize all data structures for the spline.
        public void Clear()
        {
            // Every root must exist. A null root throws here, so this only works on a fully built
            // spline.
            DestroyImmediate(m_pointRoot.gameObject);
            DestroyImmediate(m_branchRoot.gameObject);
            DestroyImmediate(m_triggerRoot.gameObject);
            DestroyImmediate(m_rotationRoot.gameObject);
            DestroyImmediate(m_scaleRoot.gameObject);
            DestroyImmediate(m_anchorRoot.gameObject);
            
            m_ctrlPoints = new List<TALDEVANSplinePoint>();
            m_branchNodes = new List<TALDEVANSplineBranchNode>();
            m_triggerNodes = new List<TALDEVANSplineTriggerNode>();
            m_rotationNodes = new List<TALDEVANSplineBlendNode>();
            m_scaleNodes = new List<TALDEVANSplineBlendNode>();
            m_anchorNodes = new List<TALDEVANSplineAnchorNode>();

            m_length = 0;
        }

        //! Remove all delayed evaluation commands for all trigger nodes.
        public void ClearDelayedCommands()
        {
            for( int i = 0; i < m_triggerNodes.Count; ++i)
            {
                if( m_triggerNodes[i] != null )
                    m_triggerNodes[i].DelayedCommands.Clear();
            }
        }

        //! Clean control point and node lists of missing game objects.
        public void Clean()
        {
            // Stepping back after RemoveAt keeps the loop from skipping the element that moved
            // into slot i. This also catches destroyed objects, because they compare equal to null
            // in Unity.
            for( int i = 0; i < m_ctrlPoints.Count; ++i )
            {
                if( m_ctrlPoints[i] == null )
                {
                    m_ctrlPoints.RemoveAt(i);
                    --i;
                }
            }
            
            for( int i = 0; i < m_branchNodes.Count; ++i )
            {
                if( m_branchNodes[i] == null )
                {
                    m_branchNodes.RemoveAt(i);
                    --i;
                }
            }

            for( int i = 0; i < m_triggerNodes.Count; ++i )
            {
                if( m_triggerNodes[i] == null )
                {
                    m_triggerNodes.RemoveAt(i);
                    --i;
                }
            }
            
            for( int i = 0; i < m_rotationNodes.Count; ++i )
            {
                if( m_rotationNodes[i] == null )
                {
                    m_rotationNodes.RemoveAt(i);
                    --i;
                }
            }
            
            for( int i = 0; i < m_scaleNodes.Count; ++i )
            {
                if( m_scaleNodes[i] == null )
                {
                    m_scaleNodes.RemoveAt(i);
                    --i;
                }
            }
            
            for( int i = 0; i < m_anchorNodes.Count; ++i )
            {
                if( m_anchorNodes[i] == null )
                {
                    m_anchorNodes.RemoveAt(i);
                    --i;
                }
            }
        }

        //! Recalculate the end points and lengths, then signal that the spline was edited.
        public void SplineEdited(bool forceRecalcEndPoints = false)
        {
            // End points are settled before the lengths are measured, because the first and last
            // segments' shapes depend on the caps. Listeners then see consistent data.
            RecalcEndPoints(forceRecalcEndPoints);

            CalculateLengths();

            // Emit the signal so components can react.
            TALDEVANSplineSignalManager.Instance.EmitSignal<TALDEVANSpline>("kSplineEdited", this);
        }


        //! Make sure the root nodes are the given sibling order.
        void UpdateSiblingOrder(int offset = 0)
        {
            // The offset shifts every root together, for example to leave room for another child
            // placed first.
            if( m_pointRoot != null )
                m_pointRoot.transform.SetSiblingIndex(kControlPointsSibling + offset);
            
            if( m_branchRoot != null )
                m_branchRoot.transform.SetSiblingIndex(kBranchRootSibling + offset);
            
            if( m_triggerRoot != null )
                m_triggerRoot.transform.SetSiblingIndex(kTriggerRootSibling + offset);

            if( m_rotationRoot != null )
                m_rotationRoot.transform.SetSiblingIndex(kRotationRootSibling + offset);

            if( m_scaleRoot != null )
                m_scaleRoot.transform.SetSiblingIndex(kScaleRootSibling + offset);
            
            if( m_anchorRoot != null )
                m_anchorRoot.transform.SetSiblingIndex(kAnchorRootSibling + offset);
        }
        #endregion Cleanup


        #region Node Types
        //! Create a branch node, attach it to spline node root object.
        public TALDEVANSplineBranchNode AddBranchNode(float tVal)
        {
            // Make sure there is structure for the children to hang on the hierarchy.
            if( m_branchRoot == null )
            {
                GameObject nodeRoot = new GameObject("Branch Nodes");
                m_branchRoot = nodeRoot.AddComponent<TALDEVANSplineBranchNodeRoot>();
                nodeRoot.transform.SetParent(transform);
                nodeRoot.transform.localPosition = Vector3.zero;
                nodeRoot.transform.localRotation = Quaternion.identity;
                
                UpdateSiblingOrder();
            }
            
            GameObject newNode = new GameObject();
            newNode.name = "BranchNode_" + (m_branchNodes.Count + 1).ToString("D3");
            newNode.transform.SetParent(m_branchRoot.transform);
 
            TALDEVANSplineBranchNode splineNode = newNode.AddComponent<TALDEVANSplineBranchNode>();
            splineNode.SetStartTValue(tVal);
            m_branchNodes.Add(splineNode);
            
            ReorderBranchNodes();
           
            SplineEdited();
            
            return splineNode;
        }

        //! Remove node at given index, optionally destroying it.
        public void RemoveBranchNodeAt(int i, bool destroy = true)
        {
            if( i < m_branchNodes.Count )
                RemoveBranchNode(m_branchNodes[i], destroy);
        }

        //! Remove given node, optionally destroying it.
        public void RemoveBranchNode(TALDEVANSplineBranchNode branchNode, bool destroy = true)
        {
            // A node that was not in the list is still destroyed and still triggers an edit.
            if( !m_branchNodes.Remove(branchNode) ){ }
            
            if( destroy )
                DestroyImmediate(branchNode.gameObject);

            SplineEdited();
        }

        //! Retrieve node at given index.
        public TALDEVANSplineBranchNode GetBranchNode(int i)
        {
            if( i < m_branchNodes.Count )
                return m_branchNodes[i];
            
            return null;
        }

        //! Organize code by node t value.
        public void ReorderBranchNodes()
        {
            // The list is sorted by t so that the first match wins in GetRotation and GetScale.
            // Names and sibling order are rewritten to match the list.
            if( m_branchNodes.Count > 0 )
            {
                // This is a work around for editor changes marking the sibling indexes wrong.
                // We know the t-values which is what we're looking for in order.
                m_branchNodes.Sort(delegate(TALDEVANSplineBranchNode a, TALDEVANSplineBranchNode b)
                    {
                        return a.tVal.CompareTo(b.tVal);
                    });
                
                // Now reset the sibling indexes to this new known order.
                for( int i = 0; i < m_branchNodes.Count; ++i )
                {
                    m_branchNodes[i].name = "BranchNode_" + (i + 1).ToString("D3");
                    m_branchNodes[i].transform.SetSiblingIndex(i);
                }
            }
        }



        //! Create a trigger node, attach it to spline node root object.
        public TALDEVANSplineTriggerNode AddTriggerNode(float tVal)
        {
            // Make sure there is structure for the children to hang on the hierarchy.
            if (m_triggerRoot == null)
            {
                GameObject nodeRoot = new GameObject("Event Triggers");
                m_triggerRoot = nodeRoot.AddComponent<TALDEVANSplineTriggerNodeRoot>();
                nodeRoot.transform.SetParent(transform);
                nodeRoot.transform.localPosition = Vector3.zero;
                nodeRoot.transform.localRotation = Quaternion.identity;
                
                UpdateSiblingOrder();
            }
            
            GameObject newNode = new GameObject();
            newNode.name = "Trigger_" + (m_triggerNodes.Count + 1).ToString("D3");
            newNode.transform.SetParent(m_triggerRoot.transform);
            
            TALDEVANSplineTriggerNode splineNode = newNode.AddComponent<TALDEVANSplineTriggerNode>();
            splineNode.SetStartTValue(tVal);
            m_triggerNodes.Add(splineNode);
            
            ReorderTriggerNodes();
            
            SplineEdited();
            
            return splineNode;
        }
        
        //! Remove node at given index, optionally destroying it.
        public void RemoveTriggerNodeAt(int i, bool destroy = true)
        {
            if( i < m_triggerNodes.Count )
                RemoveTriggerNode(m_triggerNodes[i], destroy);
        }
        
        //! Remove given node, optionally destroying it.
        public void RemoveTriggerNode(TALDEVANSplineTriggerNode triggerNode, bool destroy = true)
        {
            if( !m_triggerNodes.Remove(triggerNode) ){ }
            
            if( destroy )
                DestroyImmediate(triggerNode.gameObject);

            SplineEdited();
        }
        
        //! Retrieve node at given index.
        public TALDEVANSplineTriggerNode GetTriggerNode(int i)
        {
            if( i < m_triggerNodes.Count )
                return m_triggerNodes[i];
            
            return null;
        }
        
        //! Organize code by node t value.
        public void ReorderTriggerNodes()
        {
            if( m_triggerNodes.Count > 0 )
            {
                // This is a work around for editor changes marking the sibling indexes wrong.
                // We know the t-values which is what we're looking for in order.
                m_triggerNodes.Sort(delegate(TALDEVANSplineTriggerNode a, TALDEVANSplineTriggerNode b)
                    {
                        return a.tVal.CompareTo(b.tVal);
                    });
                
                // Now reset the sibling indexes to this new known order.
                for( int i = 0; i < m_triggerNodes.Count; ++i )
                {
                    m_triggerNodes[i].name = "Trigger_" + (i + 1).ToString("D3");
                    m_triggerNodes[i].transform.SetSiblingIndex(i);
                }
            }
        }

        //! Evaluate all the trigger nodes.
        public void EvaluateNodes(TALDEVANSplineEval evaluator, float prevTVal)
        {
            // Triggers are evaluated before branches for the same step between the previous and
            // the current t.
            for( int i = 0; i < m_triggerNodes.Count; ++i )
                m_triggerNodes[i].Evaluate(evaluator, prevTVal, evaluator.tVal);
            
            for( int i = 0; i < m_branchNodes.Count; ++i )
                m_branchNodes[i].Evaluate(evaluator, prevTVal, evaluator.tVal);
        }


        //! Create a rotation node, attach it to spline node root object.
        public TALDEVANSplineBlendNode AddRotationNode(float tVal)
        {
            // Make sure there is structure for the children to hang on the hierarchy.
            if (m_rotationRoot == null)
            {
                GameObject nodeRoot = new GameObject("Rotation Nodes");
                m_rotationRoot = nodeRoot.AddComponent<TALDEVANSplineRotationNodeRoot>();
                nodeRoot.transform.SetParent(transform);
                nodeRoot.transform.localPosition = Vector3.zero;
                nodeRoot.transform.localRotation = Quaternion.identity;
                
                UpdateSiblingOrder();
            }
            
            GameObject newNode = new GameObject();
            newNode.name = "RotationNode_" + (m_rotationNodes.Count + 1).ToString("D3");
            newNode.transform.SetParent(m_rotationRoot.transform);
            
            TALDEVANSplineBlendNode splineNode = newNode.AddComponent<TALDEVANSplineBlendNode>();
            splineNode.UsesRotation = true;
            splineNode.SetStartTValue(tVal);
            
            Vector3 localTangent = Vector3.zero;
            
            // Direct catmull-rom will give us the local t-value.
            if( GetTangentAtT(tVal, ref localTangent) )
                splineNode.transform.rotation = Quaternion.LookRotation(localTangent, m_editorSplineUp);
            
            m_rotationNodes.Add(splineNode);
            
            ReorderRotationNodes();
            
            SplineEdited();
            
            return splineNode;
        }
        
        //! Remove node at given index, optionally destroying it.
        public void RemoveRotationNodeAt(int i, bool destroy = true)
        {
            if( i < m_rotationNodes.Count )
                RemoveRotationNode(m_rotationNodes[i], destroy);
        }
        
        //! Remove given node, optionally destroying it.
        public void RemoveRotationNode(TALDEVANSplineBlendNode rotationNode, bool destroy = true)
        {
            if( !m_rotationNodes.Remove(rotationNode) ){ }
            
            if( destroy )
                DestroyImmediate(rotationNode.gameObject);

            SplineEdited();
        }
        
        //! Retrieve node at given index.
        public TALDEVANSplineBlendNode GetRotationNode(int i)
        {
            if( i < m_rotationNodes.Count )
                return m_rotationNodes[i];
            
            return null;
        }
        
        //! Organize code by node t value.
        public void ReorderRotationNodes()
        {
            if( m_rotationNodes.Count > 0 )
            {
                // This is a work around for editor changes marking the sibling indexes wrong.
                // We know the t-values which is what we're looking for in order.
                m_rotationNodes.Sort(delegate(TALDEVANSplineBlendNode a, TALDEVANSplineBlendNode b)
                {
                    return a.tVal.CompareTo(b.tVal);
                });
                
                // Now reset the sibling indexes to this new known order.
                for( int i = 0; i < m_rotationNodes.Count; ++i )
                {
                    m_rotationNodes[i].name = "RotationNode_" + (i + 1).ToString("D3");
                    m_rotationNodes[i].transform.SetSiblingIndex(i);
                }
            }
        }


        //! Create a scale node, attach it to spline node root object.
        public TALDEVANSplineBlendNode AddScaleNode(float tVal)
        {
            // Make sure there is structure for the children to hang on the hierarchy.
            if (m_scaleRoot == null)
            {
                GameObject nodeRoot = new GameObject("Scale Nodes");
                m_scaleRoot = nodeRoot.AddComponent<TALDEVANSplineScaleNodeRoot>();
                nodeRoot.transform.SetParent(transform);
                nodeRoot.transform.localPosition = Vector3.zero;
                nodeRoot.transform.localRotation = Quaternion.identity;
                
                UpdateSiblingOrder();
            }
            
            GameObject newNode = new GameObject();
            newNode.name = "ScaleNode_" + (m_scaleNodes.Count + 1).ToString("D3");
            newNode.transform.SetParent(m_scaleRoot.transform);
            
            TALDEVANSplineBlendNode splineNode = newNode.AddComponent<TALDEVANSplineBlendNode>();
            splineNode.UsesScale = true;
            splineNode.SetStartTValue(tVal);
            m_scaleNodes.Add(splineNode);
            
            ReorderScaleNodes();
            
            SplineEdited();
            
            return splineNode;
        }
        
        //! Remove node at given index, optionally destroying it.
        public void RemoveScaleNodeAt(int i, bool destroy = true)
        {
            if( i < m_scaleNodes.Count )
                RemoveScaleNode(m_scaleNodes[i], destroy);
        }
        
        //! Remove given node, optionally destroying it.
        public void RemoveScaleNode(TALDEVANSplineBlendNode scaleNode, bool destroy = true)
        {
            if( !m_scaleNodes.Remove(scaleNode) ){ }
            
            if( destroy )
                DestroyImmediate(scaleNode.gameObject);

            SplineEdited();
        }
        
        //! Retrieve node at given index.
        public TALDEVANSplineBlendNode GetScaleNode(int i)
        {
            if( i < m_scaleNodes.Count )
                return m_scaleNodes[i];
            
            return null;
        }
        
        //! Organize code by node t value.
        public void ReorderScaleNodes()
        {
            if( m_scaleNodes.Count > 0 )
            {
                // This is a work around for editor changes marking the sibling indexes wrong.
                // We know the t-values which is what we're looking for in order.
                m_scaleNodes.Sort(delegate(TALDEVANSplineBlendNode a, TALDEVANSplineBlendNode b)
                    {
                        return a.tVal.CompareTo(b.tVal);
                    });
                
                // Now reset the sibling indexes to this new known order.
                for( int i = 0; i < m_scaleNodes.Count; ++i )
                {
                    m_scaleNodes[i].name = "ScaleNode_" + (i + 1).ToString("D3");
                    m_scaleNodes[i].transform.SetSiblingIndex(i);
                }
            }
        }


        //! Create a anchor node, attach it to spline node root object.
        public TALDEVANSplineAnchorNode AddAnchorNode(float tVal)
        {
            // Make sure there is structure for the children to hang on the hierarchy.
            if (m_anchorRoot == null)
            {
                GameObject nodeRoot = new GameObject("Anchor Nodes");
                m_anchorRoot = nodeRoot.AddComponent<TALDEVANSplineAnchorNodeRoot>();
                nodeRoot.transform.SetParent(transform);
                nodeRoot.transform.localPosition = Vector3.zero;
                nodeRoot.transform.localRotation = Quaternion.identity;
                
                UpdateSiblingOrder();
            }
            
            GameObject newNode = new GameObject();
            newNode.name = "AnchorNode_" + (m_anchorNodes.Count + 1).ToString("D3");
            newNode.transform.SetParent(m_anchorRoot.transform);
            
            TALDEVANSplineAnchorNode splineNode = newNode.AddComponent<TALDEVANSplineAnchorNode>();
            splineNode.SetStartTValue(tVal);
            m_anchorNodes.Add(splineNode);
            
            ReorderAnchorNodes();
            
            SplineEdited();
            
            return splineNode;
        }
        
        //! Remove node at given index, optionally destroying it.
        public void RemoveAnchorNodeAt(int i, bool destroy = true)
        {
            if( i < m_anchorNodes.Count )
                RemoveAnchorNode(m_anchorNodes[i], destroy);
        }
        
        //! Remove given node, optionally destroying it.
        public void RemoveAnchorNode(TALDEVANSplineAnchorNode anchorNode, bool destroy = true)
        {
            if( !m_anchorNodes.Remove(anchorNode) ){ }
            
            if( destroy )
                DestroyImmediate(anchorNode.gameObject);
            
            SplineEdited();
        }
        
        //! Retrieve node at given index.
        public TALDEVANSplineAnchorNode GetAnchorNode(int i)
        {
            if( i < m_anchorNodes.Count )
                return m_anchorNodes[i];
            
            return null;
        }
        
        //! Organize code by node t value.
        public void ReorderAnchorNodes()
        {
            if( m_anchorNodes.Count > 0 )
            {
                // This is a work around for editor changes marking the sibling indexes wrong.
                // We know the t-values which is what we're looking for in order.
                m_anchorNodes.Sort(delegate(TALDEVANSplineAnchorNode a, TALDEVANSplineAnchorNode b)
                {
                    return a.tVal.CompareTo(b.tVal);
                });
                
                // Now reset the sibling indexes to this new known order.
                for( int i = 0; i < m_anchorNodes.Count; ++i )
                {
                    m_anchorNodes[i].name = "AnchorNode_" + (i + 1).ToString("D3");
                    m_anchorNodes[i].transform.SetSiblingIndex(i);
                }
            }
        }


        //! Helper function to force all nodes to reset.
        public void ReorderNodes()
        {
            ReorderBranchNodes();
            ReorderTriggerNodes();
            ReorderRotationNodes();
            ReorderScaleNodes();
            ReorderAnchorNodes();
        }
        #endregion Node Types


        #region Spline Echo Functions
        void GetSplineMinMax(TALDEVANSpline spline, ref Vector3 min, ref Vector3 max)
        {
            // Caps are skipped so that their outward offsets don't widen the bounds. min and max
            // must be seeded by the caller.
            for( int i = 1; i < spline.Count() - 1; ++i )
            {
                TALDEVANSplinePoint pt = spline.GetControlPoint(i);
                
                if( pt.transform.position.x < min.x )
                    min.Set(pt.transform.position.x, min.y, min.z);
                
                if( pt.transform.position.x > max.x )
                    max.Set(pt.transform.position.x, max.y, max.z);
                
                if( pt.transform.position.y < min.y )
                    min.Set(min.x, pt.transform.position.y, min.z);
                
                if( pt.transform.position.y > max.y )
                    max.Set(max.x, pt.transform.position.y, max.z);
                
                if( pt.transform.position.z < min.z )
                    min.Set(min.x, min.y, pt.transform.position.z);
                
                if( pt.transform.position.z > max.z )
                    max.Set(max.x, max.y, pt.transform.position.z);
            }

            for( int i = 0; i < spline.BranchNodeCount(); ++i )
            {
                TALDEVANSplineBranchNode node = spline.GetBranchNode(i);
                
                for( int j = 0; j < node.Branches.Count; ++j )
                {
                    TALDEVANSpline branch = node.Branches[j];
                    
                    GetSplineMinMax(branch, ref min, ref max);
                }
            }
        }

        //! Set the origin of the spline to the spline's center.
        public void CenterOrigin()
        {
            // The centre is the bounding box of the real points, excluding the caps, across this
            // spline and, recursively, all its branches. The transform moves to that centre and
            // every control point moves back by the same offset, so world positions stay the same.
            if( Count() > 1 )
            {
                Vector3 min = GetControlPoint(1).transform.position;
                Vector3 max = min;
                
                GetSplineMinMax(this, ref min, ref max);
                
                Vector3 center = min + (max - min) * 0.5f;
                Vector3 centerOffset = center - transform.position; // current places.
                
                // Move to the new center.
                transform.position = center;
                
                // Move the points back so the spline still works.
                for( int i = 0; i < Count(); ++i )
                {
                    TALDEVANSplinePoint pt = GetControlPoint(i);
                    
                    pt.transform.position -= centerOffset;
                }
                
                // The edit plane child is also shifted back so that it stays where it was in world
                // space.
                TALDEVANSplinePlane edit = GetComponentInChildren<TALDEVANSplinePlane>();
                if( edit != null )
                    edit.transform.position -= centerOffset;
            }
        }


        //! Make the spline tail and header connect.
        public void MakeLoop(bool loop = true)
        {
            if( loop )
            {
                // A loop needs more than five points, which is at least four real points between
                // the caps. Looping removes the end cap only. The start cap stays at index 0 but
                // is no longer used by evaluation, and Count - 2 becomes the last real point.
                if( Count() > 5 && !m_isLooped )
                {
                    m_isLooped = true;

                    DestroyImmediate(m_ctrlPoints[m_ctrlPoints.Count - 2].gameObject);

                    // Passing true forces the end points to be recalculated even when
                    // auto-management is off.
                    SplineEdited(true);
                }
            }
            else
            {
                if( m_isLooped )
                {
                    m_isLooped = false;
                    
                    // Unlooping appends a new end cap at the first real point's position, just
                    // before the last entry. RecalcEndPoints then moves it out along the last
                    // segment.
                    AddPointInternal(m_ctrlPoints[1].transform.position, m_ctrlPoints.Count - 1, string.Empty);
                    
                    ResetPointRotation(m_ctrlPoints.Count - 2);
                    
                    SplineEdited(true);
                }
            }
        }

        //! Snap the spline to given plane and optionally snap all the branches.
        public void MakePlanar(TALDEVANSpline spline, Plane plane, float height, bool recursive = false)
        {
            // Set the position of the spline in world-space.
            if( plane == Plane.X )
                spline.transform.position = new Vector3(height, spline.transform.position.y, spline.transform.position.z);
            else if( plane == Plane.Y )
                spline.transform.position = new Vector3(spline.transform.position.x, height, spline.transform.position.z);
            else if( plane == Plane.Z )
                spline.transform.position = new Vector3(spline.transform.position.x, spline.transform.position.y, height);

            // Adjust all the child spline coordinates to match the new spline world space.
            if( spline.m_branchRoot != null )
            {
                if( plane == Plane.X )
                    spline.m_branchRoot.transform.localPosition = new Vector3( 0.0f, spline.m_branchRoot.transform.localPosition.y, spline.m_branchRoot.transform.localPosition.z);
                else if( plane == Plane.Y )
                    spline.m_branchRoot.transform.localPosition = new Vector3( spline.m_branchRoot.transform.localPosition.x, 0.0f, spline.m_branchRoot.transform.localPosition.z);
                else if( plane == Plane.Z )
                    spline.m_branchRoot.transform.localPosition = new Vector3( spline.m_branchRoot.transform.localPosition.x, spline.m_branchRoot.transform.localPosition.y, 0.0f);
            }

            if( spline.m_pointRoot != null )
            {
                if( plane == Plane.X )
                    spline.m_pointRoot.transform.localPosition = new Vector3( 0.0f, spline.m_pointRoot.transform.localPosition.y, spline.m_pointRoot.transform.localPosition.z);
                else if( plane == Plane.Y )
                    spline.m_pointRoot.transform.localPosition = new Vector3( spline.m_pointRoot.transform.localPosition.x, 0.0f, spline.m_pointRoot.transform.localPosition.z);
                else if( plane == Plane.Z )
                    spline.m_pointRoot.transform.localPosition = new Vector3( spline.m_pointRoot.transform.localPosition.x, spline.m_pointRoot.transform.localPosition.y, 0.0f);
            }

            // Adjust all the control points to correct for the parent's new planar position.
            for( int i = 0; i < spline.m_ctrlPoints.Count; ++i )
            {
                // Set the position of the spline in world-space.
                if( plane == Plane.X )
                    spline.m_ctrlPoints[i].transform.localPosition = new Vector3( 0.0f, spline.m_ctrlPoints[i].transform.localPosition.y, spline.m_ctrlPoints[i].transform.localPosition.z);
                else if( plane == Plane.Y )
                    spline.m_ctrlPoints[i].transform.localPosition = new Vector3( spline.m_ctrlPoints[i].transform.localPosition.x, 0.0f, spline.m_ctrlPoints[i].transform.localPosition.z);
                else if( plane == Plane.Z )
                    spline.m_ctrlPoints[i].transform.localPosition = new Vector3( spline.m_ctrlPoints[i].transform.localPosition.x, spline.m_ctrlPoints[i].transform.localPosition.y, 0.0f);
            }

            if( recursive )
            {
                for( int i = 0; i < spline.BranchNodeCount(); ++i )
                {
                    TALDEVANSplineBranchNode node = spline.GetBranchNode(i);
            
                    for( int j = 0; j < node.Branches.Count; ++j )
                    {
                        TALDEVANSpline branch = node.Branches[j];
                        
                        MakePlanar(branch, plane, height, recursive);
                    }
                }
            }

            spline.SplineEdited();
        }


        //! Split a segment to form another node.
        public TALDEVANSplinePoint InsertPointBefore(TALDEVANSplinePoint splinePt, string ptName = "", float segmentT = 0.5f)
        {
            TALDEVANSplinePoint newPt = null;
            
            int idx = m_ctrlPoints.IndexOf(splinePt);
            // The caps can't be split around, so only real points are accepted. A cap or an
            // unknown point yields null. SplineEdited still runs either way.
            if( idx > 0 && idx < m_ctrlPoints.Count - 1 )
            {
                Vector3 pos = Vector3.zero;
                
                // If we don't allow the inserted point on the spline, we figure out where to place the point
                //  from the root controllers xy coordinates, and height from the bottom of the predecessor segment on the spline.
                if( EvaluateSegment(idx - 1, segmentT, ref pos) )
                {
                    newPt = AddPointInternal(pos, idx, ptName);

                    ResetPointRotation(idx);
                    
                    // Only an insertion at the front changes the first two real points, which the
                    // start cap depends on. So that is the only case that forces a cap
                    // recalculation.
                    SplineEdited(idx == 1);
                }
                else
                {
                    pos = splinePt.transform.position;
                    
                    newPt = AddPointInternal(pos, idx, ptName);
                }
            }
            
            SplineEdited();
            
            return newPt;
        }

        //! Split a segment to form another node.
        public TALDEVANSplinePoint InsertPointAfter(TALDEVANSplinePoint splinePt, string ptName = "", float segmentT = 0.5f)
        {
            TALDEVANSplinePoint newPt = null;

            int idx = m_ctrlPoints.IndexOf(splinePt);
            if( idx > 0 && idx < m_ctrlPoints.Count - 1 )
            {
                Vector3 pos = Vector3.zero;
                
                // If we don't allow the inserted point on the spline, we figure out where to place the point
                //  from the root controllers xy coordinates, and height from the bottom of the predecessor segment on the spline.
                if( EvaluateSegment(idx, segmentT, ref pos) )
                {
                    newPt = AddPointInternal(pos, idx + 1, ptName); // just in front of end cap, but after current site
                    
                    ResetPointRotation(idx + 1);
                    
                    // A forced cap recalculation happens when the new point becomes the last real
                    // point, because the end cap follows the last two real points.
                    SplineEdited(idx + 1 == m_ctrlPoints.Count - 2);
                }
                else
                {
                    pos = splinePt.transform.position;
                    
                    newPt = AddPoint(pos, ptName);
                }
            }
            
            SplineEdited();
            
            return newPt;
        }


        //! Insert a point at the segment closest to the position.
        public TALDEVANSplinePoint InsertPointAfterClosest(Vector3 pos, string ptName = "")
        {
            TALDEVANSplinePoint newPt = null;
            
            if( m_ctrlPoints.Count == 0 )
                return newPt;

            int closestCtrlPt = 1;
            float minDist = Vector3.Distance(pos, m_ctrlPoints[1].transform.position);

            for( int i = 2; i < m_ctrlPoints.Count - 1; ++i )
            {
                float dist = Vector3.Distance(pos, m_ctrlPoints[i].transform.position);
                if( dist < minDist )
                {
                    closestCtrlPt = i;
                    minDist = dist;
                }
            }

            // When the closest point is the last real one, the new point is appended before the
            // end cap instead of after it.
            if( closestCtrlPt < m_ctrlPoints.Count - 2 )
            {
                newPt = AddPointInternal(pos, closestCtrlPt + 1, ptName);
            
                ResetPointRotation(closestCtrlPt + 1);
            
                RecalcEndPoints();
            }
            else
            {
                newPt = AddPoint(pos, ptName);
            }

            SplineEdited();

            return newPt;
        }

        //! Add a control point to the spline at the given position.
        public TALDEVANSplinePoint AddPoint(Vector3 pos, string ptName = "")
        {
            // Special situation unique to the first point.
            if( m_ctrlPoints.Count == 0)
            {
                AddPointInternal(pos, -1, kStartPointName);
                AddPointInternal(pos, -1, kEndPointName); // just in front of end cap, but after current site
            }

            // Always add placeholder points before the end cap, add before the end cap which is last in the list.
            TALDEVANSplinePoint newPt = AddPointInternal(pos, m_ctrlPoints.Count - 1, ptName); // just in front of end cap, but after current site

            ResetPointRotation(m_ctrlPoints.Count - 2);
            
            SplineEdited(true);
            
            return newPt;
        }

        //! Add a control point at the given position, otionally inserting before index.
        TALDEVANSplinePoint AddPointInternal(Vector3 pos, int index = -1, string ptName = "")
        {
            if( m_pointRoot == null )
            {
                GameObject nodeRoot = new GameObject("Control Points");
                m_pointRoot = nodeRoot.AddComponent<TALDEVANSplinePointRoot>();
                nodeRoot.transform.SetParent(transform);
                nodeRoot.transform.localPosition = Vector3.zero;
                nodeRoot.transform.localRotation = Quaternion.identity;

                UpdateSiblingOrder();
            }

            GameObject newPt = new GameObject();

            // Preserve cap names.
            if( ptName != string.Empty )
                newPt.name = ptName;
            else
                newPt.name = "Pt_" + (Count() - 1).ToString("D3");
            
            newPt.transform.SetParent(m_pointRoot.transform);
            newPt.transform.position = pos;
            
            TALDEVANSplinePoint splinePt = newPt.AddComponent<TALDEVANSplinePoint>();

            // The sibling index and the list index are set to the same value so that the hierarchy
            // order matches the evaluation order.
            if( index != -1 )
            {
                newPt.transform.SetSiblingIndex(index);
                
                m_ctrlPoints.Insert(index, splinePt);
            }
            else
            {
                m_ctrlPoints.Add(splinePt);
            }

            return splinePt;
        }


        //! Look at the control point spacing to evaluate the end cap offsets by
        float GetStartCapPointOffset()
        {
            float offset = 1.0f;
            
            return offset;
        }


        //! Look at the control point spacing to evaluate the end cap offsets by
        float GetEndCapPointOffset()
        {
            float offset = 1.0f;
            
            return offset;
        }


        //! Position the end points of the spline as directed by the management mode.
        void RecalcEndPoints(bool force = false)
        {
            // Make sure we have some segments before trying to square up the end caps.
            if( m_ctrlPoints.Count > 3 )
            {
                // The user has enabled management of the end controller points.
                if( AutoManageEndPoints || force )
                {
                    // This starting value is always replaced below.
                    Vector3 dir = -Vector3.forward;
                    
                    TALDEVANSplinePoint equStart = m_ctrlPoints[0];
                    TALDEVANSplinePoint equEnd = m_ctrlPoints[m_ctrlPoints.Count - 1];
                    
                    TALDEVANSplinePoint start0 = m_ctrlPoints[1];
                    TALDEVANSplinePoint start1 = m_ctrlPoints[2];
                    
                    dir = start0.transform.position - start1.transform.position;
                    dir.Normalize();
                    
                    // Set the equalization points.
                    equStart.transform.position = start0.transform.position + dir * GetStartCapPointOffset();

                    TALDEVANSplinePoint end0 = m_ctrlPoints[m_ctrlPoints.Count - 2];
                    TALDEVANSplinePoint end1 = m_ctrlPoints[m_ctrlPoints.Count - 3];
                    
                    dir = end0.transform.position - end1.transform.position;
                    dir.Normalize();
                    
                    equEnd.transform.position = end0.transform.position + dir * GetEndCapPointOffset();
                }
            }
        }

        //! Remove the given control point, optionally destroying it.
        public void RemovePointAt(int i, bool destroy = true)
        {
            if( i < m_ctrlPoints.Count )
                RemovePoint(m_ctrlPoints[i], destroy);
        }

        //! Remove the given control point, optionally destroying it.
        public void RemovePoint(TALDEVANSplinePoint splinePoint, bool destroy = true)
        {
            if( !m_ctrlPoints.Remove(splinePoint) ){ }

            if( destroy )
                DestroyImmediate(splinePoint.gameObject);

            SplineEdited();
        }


        //! Get the control interacting with the spline.
        public TALDEVANSplinePoint GetControlPoint(int i)
        {
            if( i < m_ctrlPoints.Count )
                return m_ctrlPoints[i];
            
            return null;
        }


        //! Set the control point from local xyz coordinates
        public void SetPoint(int i, float x, float y, float z)
        {
            SetPoint(i, new Vector3(x, y, z));
        }

        //! Set the control point from a local position.
        public void SetPoint(int i, Vector3 p)
        {
            // GetControlPoint returns null for an index that is too high, and this line
            // dereferences it. Negative indices throw in the list.
            SetPoint(i, p, GetControlPoint(i).transform.rotation);
        }


        //! Set the control point from a local position.
        public void SetPoint(int i, Vector3 p, Quaternion r)
        {
            TALDEVANSplinePoint pt = GetControlPoint(i);
            
            pt.transform.position = p;
            pt.transform.rotation = r;
            
            SplineEdited();
        }
        #endregion Spline Echo Functions
        
 
        #region Parameterization
        //! Recalculate the spline's length and each control points length in parameterized space.
        public void CalculateLengths()
        {
            // Fewer than four points means there is no segment between two real points, so the
            // lengths and m_length are left untouched.
            if( m_ctrlPoints.Count < 4 )
                return;

            // The caps and point 1 carry no open-segment length. For a looped spline, point 1 is
            // overwritten below with the closing segment's length.
            SetPointLength(0, 0.0f);
            SetPointLength(1, 0.0f);
            SetPointLength(m_ctrlPoints.Count - 1, 0.0f);
            
            Vector3 last = Vector3.zero;
            Vector3 now = m_ctrlPoints[1].transform.position;

            m_length = 0;
            
            // Skip the two end caps, two control points, move the point segment to the next.
            for( int i = 1; i < m_ctrlPoints.Count - 2; ++i )
            {
                float length = 0.0f;
                
                // The loop variable 'now' carries over from the previous segment's end. This holds
                // because segment i ends at point i + 1, which is where segment i + 1 starts.
                for( float t = m_lengthCalcStepT; t < 1.0; t += m_lengthCalcStepT )
                {
                    if( EvaluateSegment(i, t, ref last) )
                        length += Vector3.Distance(now, last);
                    
                    now = last;
                }

                if( EvaluateSegment(i, 1.0f, ref last) )
                    length += Vector3.Distance(now, last);
                
                now = last;

                SetPointLength(i + 1, length);
                m_length += length;
            }

            // Take into consideration the first segment for loops.
            if( m_isLooped )
            {
                // The closing segment starts at the last real point, Count - 2, and ends at point
                // 1.
                last = Vector3.zero;
                now = m_ctrlPoints[m_ctrlPoints.Count - 2].transform.position;
                
                float length = 0.0f;
                
                for( float t = m_lengthCalcStepT; t < 1.0; t += m_lengthCalcStepT )
                {
                    if( EvaluateSegment(m_ctrlPoints.Count - 2, t, ref last) )
                        length += Vector3.Distance(now, last);
                    
                    now = last;
                }
                
                if( EvaluateSegment(m_ctrlPoints.Count - 2, 1.0f, ref last) )
                    length += Vector3.Distance(now, last);
                
                now = last;
                
                SetPointLength(1, length);
                m_length += length;
            }
        }


        //! Set the length of the given control point segment.
        void SetPointLength(int i, float length)
        {
            if( i < m_ctrlPoints.Count )
                m_ctrlPoints[i].Length = length;
        }

        //! Retrieve the length of the given control point, 0.0 if index is invalid.
        public float GetPointLength(int i)
        {
            if( i < m_ctrlPoints.Count )
                return m_ctrlPoints[i].Length;
            
            return 0.0f;
        }
        #endregion Parameterization
        

        #region Reordering Functions
        //! Set all global rotations of control points to this one.
        public void SetAllPointRotations(Quaternion rot)
        {
            for( int i = 0; i < m_ctrlPoints.Count; ++i )
                SetPointRotation(i,rot);
        }

        //! Set global rotations of a given control point.
        public void SetPointRotation(int i, Quaternion rot)
        {
            if( i < m_ctrlPoints.Count )
            {
                m_ctrlPoints[i].transform.rotation = rot;

                SplineEdited();
            }
        }

        //! Reset all control point rotations to be down the spline's positive z.
        public void ResetAllPointRotations()
        {
            for( int i = 0; i < m_ctrlPoints.Count; ++i )
                ResetPointRotation(i);
        }

      
        //! Reset the rotation of the point to be down the spline's positive z.
        public void ResetPointRotation(int i)
        {
            if( i < m_ctrlPoints.Count )
            {
                Vector3 tangent = Vector3.forward;
                
                // When the tangent can't be found it stays at forward, so the point faces the
                // spline's world +Z.
                GetTangentAtT(m_ctrlPoints[i].tVal, ref tangent);
                
                m_ctrlPoints[i].transform.rotation = Quaternion.LookRotation(tangent, m_editorSplineUp);
                
                SplineEdited();
            }
        }


        //! Set all global rotations of trigger nodes to this one.
        public void SetAllTriggerRotations(Quaternion rot)
        {
            for( int i = 0; i < m_triggerNodes.Count; ++i )
                SetTriggerRotation(i,rot);
        }
        
        //! Set global rotations of a given trigger node.
        public void SetTriggerRotation(int i, Quaternion rot)
        {
            if( i < m_triggerNodes.Count )
            {
                m_triggerNodes[i].transform.rotation = rot;
                
                SplineEdited();
            }
        }
        
        //! Reset all trigger node rotations to be down the spline's positive z.
        public void ResetAllTriggerRotations()
        {
            for( int i = 0; i < m_triggerNodes.Count; ++i )
                ResetTriggerRotation(i);
        }
        
        
        //! Reset the rotation of the trigger node to be down the spline's positive z.
        public void ResetTriggerRotation(int i)
        {
            if( i < m_triggerNodes.Count )
            {
                Vector3 tangent = Vector3.forward;
                
                TALDEVANSplineTriggerNode node = GetTriggerNode(i);
                GetTangentAtT(node.tVal, ref tangent);
                
                node.transform.rotation = Quaternion.LookRotation(tangent, m_editorSplineUp);
                         
                SplineEdited();
            }
        }


        //! Reorder control points and triggers to be in reverse order.
        public void ReverseSpline(bool keepTriggersWhereTheyAre = true)
        {
            List<TALDEVANSplinePoint> tmpCtrlPts = new List<TALDEVANSplinePoint>();
            
            // The list is rebuilt from back to front, renumbering the sibling indices and names so
            // that the caps keep the Start and End names after swapping ends.
            for( int i = m_ctrlPoints.Count - 1; i >= 0; --i )
            {
                tmpCtrlPts.Add(m_ctrlPoints[i]);
                
                tmpCtrlPts[tmpCtrlPts.Count - 1].transform.SetSiblingIndex(tmpCtrlPts.Count - 1);
                
                if( tmpCtrlPts.Count == 1 )
                {
                    tmpCtrlPts[0].name = kStartPointName;
                }
                else if( tmpCtrlPts.Count == m_ctrlPoints.Count )
                {
                    tmpCtrlPts[tmpCtrlPts.Count - 1].name = kEndPointName;
                }
                else
                {
                    tmpCtrlPts[tmpCtrlPts.Count - 1].name = "Pt_" + (tmpCtrlPts.Count - 1).ToString("D3");
                }
            }
            
            m_ctrlPoints = tmpCtrlPts;
            
            // Undo the weld for the end caps, and move it to the new location.
            if( m_ctrlPoints.Count > 1 && m_ctrlPoints[1].Weld != null )
            {
                if( m_ctrlPoints[1].Weld == m_ctrlPoints[m_ctrlPoints.Count - 2].gameObject )
                {
                    m_ctrlPoints[m_ctrlPoints.Count - 2].Weld = m_ctrlPoints[1].gameObject;
                    m_ctrlPoints[1].Weld = null;
                }
            }
            
            // Option to leave the node positions proportionally where they were before.
            if( keepTriggersWhereTheyAre )
            {
                // Only trigger nodes are mirrored with 1 - t. Branch, rotation, scale and anchor
                // node t-values are left as they were.
                for( int i = 0; i < m_triggerNodes.Count; ++i )
                    m_triggerNodes[i].tVal = 1.0f - m_triggerNodes[i].tVal;
            }
            
            SplineEdited();
        }
        #endregion Reordering Functions

        
        #region Point Queries
        //! How many control points are there for the spline.
        public int Count()
        {
            return m_ctrlPoints.Count;
        }
        
        //! How many trigger nodes are there on the spline.
        public int TriggerNodeCount()
        {
            return m_triggerNodes.Count;
        }

        //! How many branch nodes are there on the spline.
        public int BranchNodeCount()
        {
            return m_branchNodes.Count;
        }
        
        //! How many rotation nodes are there on the spline.
        public int RotationNodeCount()
        {
            return m_rotationNodes.Count;
        }
        
        //! How many scale nodes are there on the spline.
        public int ScaleNodeCount()
        {
            return m_scaleNodes.Count;
        }
        
        //! How many anchor nodes are there on the spline.
        public int AnchorNodeCount()
        {
            return m_anchorNodes.Count;
        }
        #endregion Point Queries
        

        #region Evaluation
        //! Find the control point and next t-value in that segment.
        public bool FindSegmentForT(float t, ref int ptIdx, ref float segmentT)
        {
            // A global t in 0..1 is turned into a distance along the spline, using the per-segment
            // lengths that CalculateLengths stored. Segment i's length lives on point i + 1. If
            // the lengths are stale, the result is stale too.
            float accum = 0.0f;
            float desiredDist = t * m_length;

            for( int i = 1; i < m_ctrlPoints.Count - 2; ++i )
            {
                float length = GetPointLength(i + 1);
                
                float sum = accum + length;
                
                // The first segment whose cumulative length reaches the target is chosen, and
                // segmentT is the fraction into that segment by arc length. For example, with
                // segments of 3 and 5 and t = 0.5 over a total of 8, the target is 4. That falls 1
                // into the second segment, so segmentT = 0.2. This fraction is a parameter in the
                // curve's own knot space, not an exact arc-length fraction. A zero-length segment
                // at the match point divides by zero.
                if( sum >= desiredDist )
                {
                    float diff = desiredDist - accum;
                    segmentT = diff / length;
                    ptIdx = i;
                    return true;
                }
                
                accum += length;
            }
            
            // The closing segment's length is stored on point 1 (see CalculateLengths). It is only
            // checked after all the open segments. ptIdx = Count - 2 selects the wrap-around case
            // in EvaluateSegment.
            if( m_isLooped )
            {
                float length = GetPointLength(1);
                
                float sum = accum + length;
                
                if( sum >= desiredDist )
                {
                    float diff = desiredDist - accum;
                    segmentT = diff / length;
                    ptIdx = m_ctrlPoints.Count - 2;
                    return true;
                }
            }

            // This is reached when t * Length is beyond the summed lengths, for example when t > 1
            // or the spline has no length.
            return false;
        }


        //! Find the tangent of the given t.
        public bool GetTangentAtT(float t, ref Vector3 tangent, float lookAheadDist = 1.0f)
        {
            // Trivial evaluation, spline does not have a length.
            if( Length <= 0 )
                return false;
            
            t = Mathf.Clamp(t, 0.0f, 1.0f);

            Vector3 posAtT = Vector3.zero;
            Vector3 posAtOffsetT = Vector3.zero;

            if( Evaluate(t, ref posAtT) )
            {
                // The look-ahead is a world distance turned into t through the total length. For
                // example, a lookahead of 1 on a 50-unit spline adds 0.02 to t.
                float offsetT = t + lookAheadDist / Length; // Evaluate over length lookAhead units away from the current point.

                // A looped spline wraps the look-ahead past the end back to the start.
                if( offsetT > 1.0f && m_isLooped )
                    offsetT -= 1.0f;

                // if this is less than some epsilon then there is nothing to interpolate to
                if( Mathf.Abs(offsetT - t) < 0.0001f )
                    return false;

                // Might be over the line.
                offsetT = Mathf.Clamp01(offsetT);
                
                if( Evaluate(offsetT, ref posAtOffsetT) )
                {
                    Vector3 dirAtOffsetT = posAtOffsetT - posAtT;

                    if( !float.IsInfinity(dirAtOffsetT.magnitude) && !float.IsNaN(dirAtOffsetT.magnitude) )
                    {
                        dirAtOffsetT.Normalize();

                        // Normalize leaves a zero vector for very small input. A zero tangent
                        // would make LookRotation degenerate, so false is returned instead.
                        if( dirAtOffsetT.magnitude > 0f )
                        {
                            tangent = dirAtOffsetT;
                            return true;
                        }
                    }
                }
            }
            
            return false;
        }
        
        //! Get the rotation of the given t.
        public bool GetSplineRotation(float t, ref Quaternion rot, float lookAheadDist = 1.0f)
        {
            Vector3 tangent = Vector3.zero;
            
            if( GetTangentAtT(t, ref tangent, lookAheadDist) )
            {
                rot = Quaternion.LookRotation(tangent, m_editorSplineUp);
                return true;
            }
            
            return false;
        }
        
        //! Get the rotation of the given t.
        public bool GetRotation(float t, ref Quaternion rot, TALDEVANSplineBlendNode ignoreNode = null, float lookAheadDist = 1.0f)
        {
            // Active rotation nodes are checked in list order, which is t order once
            // ReorderRotationNodes has run. The first node whose blend range holds t and which
            // evaluates wins. The spline's own tangent is used only when no node applies.
            for( int i = 0; i < m_rotationNodes.Count; ++i )
            {
                TALDEVANSplineBlendNode node = GetRotationNode(i);
                
                if( node != ignoreNode && node.isActiveAndEnabled && node.gameObject.activeInHierarchy )
                {
                    if( t >= node.BlendInT && t <= node.BlendOutT )
                    {
                        if( node.EvaluateRotation(t, ref rot) )
                            return true;
                    }
                }
            }
            
            if( GetSplineRotation(t, ref rot, lookAheadDist) )
                return true;
            
            return false;
        }
        
        //! Get the scale of the given t.
        public bool GetScale(float t, ref Vector3 scale, TALDEVANSplineBlendNode ignoreNode = null)
        {
            // Scale has no spline-derived fallback. When no active node covers t, the scale is
            // always one, and the method always returns true.
            for( int i = 0; i < m_scaleNodes.Count; ++i )
            {
                TALDEVANSplineBlendNode node = GetScaleNode(i);
                
                if( node != ignoreNode && node.isActiveAndEnabled && node.gameObject.activeInHierarchy )
                {
                    if( t >= node.BlendInT && t <= node.BlendOutT )
                    {
                        if( node.EvaluateScale(t, ref scale) )
                            return true;
                    }
                }
            }
            
            scale = Vector3.one;
            return true;
        }


        //! Find the position of the given t.
        public bool Evaluate(float t, ref Vector3 pos)
        {
            int seg = -1;
            float segT = -1.0f;
            
            if( FindSegmentForT(t, ref seg, ref segT) )
            {
                if( EvaluateSegment(seg, segT, ref pos) )
                    return true;
            }
            
            return false;
        }
        
        //! Find the position and the rotation of the given t.
        public bool Evaluate(float t, ref Vector3 pos, ref Quaternion rot, float lookAheadDist = 1.0f, bool applyBanking = false)
        {
            Vector3 scale = Vector3.zero;

            return Evaluate(t, ref pos, ref rot, ref scale, lookAheadDist, applyBanking);
        }
        
        //! Find the position and the scale of the given t.
        public bool Evaluate(float t, ref Vector3 pos, ref Vector3 scale, float lookAheadDist = 1.0f, bool applyBanking = false)
        {
            Quaternion rot = Quaternion.identity;
            
            return Evaluate(t, ref pos, ref rot, ref scale, lookAheadDist, applyBanking);
        }
        
        //! Find the position, rotation, and scale of the given t.
        public bool Evaluate(float t, ref Vector3 pos, ref Quaternion rot, ref Vector3 scale, float lookAheadDist = 1.0f, bool applyBanking = false)
        {
            int seg = -1;
            float segT = -1.0f;
            
            if( FindSegmentForT(t, ref seg, ref segT) )
            {
                if( EvaluateSegment(seg, segT, ref pos) )
                {
                    // Banking compares the incoming rotation with the new one. So the caller's rot
                    // must hold the previous frame's rotation; an identity rotation banks against
                    // world forward.
                    Vector3 lastFwd = rot * Vector3.forward;
                    Vector3 lastRight = rot * Vector3.right;

                    GetRotation(t, ref rot, null, lookAheadDist);

                    if( applyBanking )
                    {
                        // Pitch is dropped so that bankDir is the flat heading. The bank angle
                        // comes from the acos of the heading change, which lies within [0, 90]
                        // degrees. Its sign comes from which side of the previous right vector the
                        // new heading falls on. Acos of a dot product just over 1 from rounding
                        // gives NaN, which the check below skips.
                        Vector3 heading = new Vector3(0, rot.eulerAngles.y, rot.eulerAngles.z);
                        Quaternion yawRot = Quaternion.Euler(heading);
                        Vector3 bankDir = yawRot * Vector3.forward;

                        // Apply the banking of the looking direction of [-90,+90].
                        float dot = Vector3.Dot(lastFwd, bankDir);
                        float angle = (Mathf.Acos(Mathf.Abs(dot))) * Mathf.Rad2Deg;

                        dot = Vector3.Dot(bankDir, lastRight);
                        if( dot >= 0.0f )
                            angle = -angle;

                        if( !float.IsInfinity(angle) && !float.IsNaN(angle) )
                        {
                            // Only roll is replaced. Pitch and heading stay as GetRotation
                            // produced them.
                            rot.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, angle);
                        }
                    }
                    GetScale(t, ref scale, null);
                    
                    return true;
                }
            }

            return false;
        }


        //! Find the position and rotation of the given t.
        public bool Evaluate(TALDEVANSplineEval splineEval, float t)
        {
            return Evaluate(splineEval, t, Time.deltaTime, 1.0f);
        }

        //! Find the position and rotation of the given t.
        public bool Evaluate(TALDEVANSplineEval splineEval, float t, float deltaTime, float lookAheadDist)
        {
            // t is clamped here, unlike the ref-based overloads, so values outside 0..1 still
            // place the object at an end.
            t = Mathf.Clamp01(t);

            int seg = -1;
            float segT = -1.0f;
            
            if( FindSegmentForT(t, ref seg, ref segT) )
            {
                // pos is seeded with the object's current position so that it stays put if
                // EvaluateSegment fails. The evaluated position is written to world or local space
                // according to UseGlobalPosition, even though the spline points are read in world
                // space.
                Vector3 pos = (splineEval.UseGlobalPosition) ? splineEval.transform.position : splineEval.transform.localPosition;
                
                if( EvaluateSegment(seg, segT, ref pos) )
                {
                    // The previous local rotation feeds the banking below, as in the ref overload.
                    Quaternion rot = splineEval.transform.localRotation;
                    
                    Vector3 lastFwd = rot * Vector3.forward;
                    Vector3 lastRight = rot * Vector3.right;
                    
                    GetRotation(t, ref rot, null, lookAheadDist);

                    // Apply the banking of the looking direction of [-90,+90].
                    if( splineEval.ApplyBank )
                    {
                        Vector3 heading = new Vector3(0, rot.eulerAngles.y, rot.eulerAngles.z);
                        Quaternion yawRot = Quaternion.Euler(heading);
                        Vector3 bankDir = yawRot * Vector3.forward;
                        
                        float dot = Vector3.Dot(lastFwd, bankDir);
                        float angle = (Mathf.Acos(Mathf.Abs(dot))) * Mathf.Rad2Deg;
                        
                        dot = Vector3.Dot(bankDir, lastRight);
                        if( dot >= 0.0f )
                            angle = -angle;
                        
                        if( !float.IsInfinity(angle) && !float.IsNaN(angle) )
                        {
                            rot.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, angle);
                        }
                    }
                        
                    if( splineEval.UseGlobalPosition )
                        splineEval.transform.position = pos;
                    else
                        splineEval.transform.localPosition = pos;

                    if( splineEval.UseSplineRotation )
                    {
                        if( splineEval.ApplyPitch || splineEval.ApplyHeading || splineEval.ApplyRoll )
                        {
                            if( splineEval.SmoothRotation )
                            {
                                // Each enabled axis eases from its current Euler angle toward the
                                // target, in radians. The step is deltaTime scaled by 3.0E-04. The
                                // current angles are always read from localRotation, even when the
                                // result is written to the world rotation.
                                float pitch = splineEval.transform.localRotation.eulerAngles.x * Mathf.Deg2Rad;
                                float heading = splineEval.transform.localRotation.eulerAngles.y * Mathf.Deg2Rad;
                                float roll = splineEval.transform.localRotation.eulerAngles.z * Mathf.Deg2Rad;
                                
                                if( splineEval.ApplyPitch )
                                    pitch = TALDEVANSplineMath.SmoothEasyInAngle(pitch, rot.eulerAngles.x * Mathf.Deg2Rad, splineEval.RotationSmoother, deltaTime * 3.0E-04f);
                                
                                if( splineEval.ApplyHeading )
                                    heading = TALDEVANSplineMath.SmoothEasyInAngle(heading, rot.eulerAngles.y * Mathf.Deg2Rad, splineEval.RotationSmoother, deltaTime * 3.0E-04f);
                                
                                if( splineEval.ApplyRoll )
                                    roll = TALDEVANSplineMath.SmoothEasyInAngle(roll, rot.eulerAngles.z * Mathf.Deg2Rad, splineEval.RotationSmoother, deltaTime * 3.0E-04f);

                                if( splineEval.UseGlobalRotation )
                                    splineEval.transform.rotation = Quaternion.Euler(new Vector3(pitch * Mathf.Rad2Deg, heading * Mathf.Rad2Deg, roll * Mathf.Rad2Deg));
                                else
                                    splineEval.transform.localRotation = Quaternion.Euler(new Vector3(pitch * Mathf.Rad2Deg, heading * Mathf.Rad2Deg, roll * Mathf.Rad2Deg));
                            }
                            else
                            {
                                // Without smoothing, enabled axes snap to the spline's angles and
                                // disabled axes keep the current local Euler angles.
                                if( splineEval.UseGlobalRotation )
                                    splineEval.transform.rotation = Quaternion.Euler(new Vector3(splineEval.ApplyPitch ? rot.eulerAngles.x : splineEval.transform.localRotation.eulerAngles.x,
                                                                                                 splineEval.ApplyHeading ? rot.eulerAngles.y : splineEval.transform.localRotation.eulerAngles.y,
                                                                                                 splineEval.ApplyRoll ? rot.eulerAngles.z : splineEval.transform.localRotation.eulerAngles.z));
                                else
                                    splineEval.transform.localRotation = Quaternion.Euler(new Vector3(splineEval.ApplyPitch ? rot.eulerAngles.x : splineEval.transform.localRotation.eulerAngles.x,
                                                                                                      splineEval.ApplyHeading ? rot.eulerAngles.y : splineEval.transform.localRotation.eulerAngles.y,
                                                                                                      splineEval.ApplyRoll ? rot.eulerAngles.z : splineEval.transform.localRotation.eulerAngles.z));
                            }
                        }
                    }

                    // This is always true, so node scaling is always applied.
                    bool bAppliedParentScaling = true;
                    if( bAppliedParentScaling )
                    {
                        Vector3 scale = Vector3.one;
                        
                        if( GetScale(t, ref scale) )
                            splineEval.transform.localScale = Vector3.Scale(scale, splineEval.BaseLocalScale);
                    }
                    
                    return true;
                }
            }
            
            return false;
        }
        #endregion Queries


        #region Evaluation Base Force
        //! Evaluate the position of the given t in the given segment.
        public bool EvaluateSegment(int ptIdx, float t, ref Vector3 pos)
        {
            // A segment needs four control points, P0..P3, and index 0 is the start cap, so ptIdx
            // must be at least 1, below Count - 2 (Count - 1 on a loop), and the list must hold at
            // least four points. Out-of-range input returns false and leaves pos as it was.
            if( ptIdx > 0 && ptIdx < m_ctrlPoints.Count - (m_isLooped ? 1 : 2) && m_ctrlPoints.Count > 3 )
            {
                int idx1 = 0;
                int idx2 = 0;
                int idx3 = 0;
                int idx4 = 0;
                
                // The general segment computation.
                if( m_isLooped && ptIdx == 1 )
                {
                    idx1 = m_ctrlPoints.Count - 2;
                    idx2 = 1;
                    idx3 = 2;
                    idx4 = 3;
                }
                else if( m_isLooped && ptIdx == m_ctrlPoints.Count - 3 )
                {
                    idx1 = m_ctrlPoints.Count - 4;
                    idx2 = m_ctrlPoints.Count - 3;
                    idx3 = m_ctrlPoints.Count - 2;
                    idx4 = 1;
                }
                else if( m_isLooped && ptIdx == m_ctrlPoints.Count - 2 )
                {
                    idx1 = m_ctrlPoints.Count - 3;
                    idx2 = m_ctrlPoints.Count - 2;
                    idx3 = 1;
                    idx4 = 2;
                }
                else
                {
                    // For an open spline the end caps give the first and last segments their outer
                    // neighbours. That is why the valid segment indices run from 1 to Count - 3.
                    idx1 = ptIdx - 1;
                    idx2 = ptIdx;
                    idx3 = ptIdx + 1;
                    idx4 = ptIdx + 2;
                }
                // Information about the segment to evaluate.
                TALDEVANSplinePoint[] pts = { m_ctrlPoints[idx1], // P0
                                         m_ctrlPoints[idx2], // P1
                                         m_ctrlPoints[idx3], // P2
                                         m_ctrlPoints[idx4] }; // P3

                // Use uniform paramterization for object positions on the just the span.
                float[] tValues = { 0.0f, 1.0f, 2.0f, 3.0f };

                // Linear interpolation/midpoint of Catmull-Rom spline.
                float p1 = 1.0f; // midpoint
                float p2 = 2.0f; // P1 = 1, P2 = 2, P1 should be visited at t = 1, so p2 = 2

                // For chordal and centripetal spacing, each knot is the running sum of |Pi - Pi-1|
                // raised to 0.5 or 0.25. For example, with points 4 units apart, centripetal gives
                // 4^0.5 = 2 per step, so the knots are 0, 2, 4, 6. If two neighbouring points
                // share a position, two knots are equal. Interpolate then divides by zero and the
                // result is NaN.
                if( m_parameterization != SplineParameterization.Uniform )
                {
                    // Choose how the control points are placed for evaluation.
                    float total = 0.0f;
                    for( int i = 1; i < 4; ++i )
                    {
                        float[] delta = { pts[i].transform.position.x - pts[i-1].transform.position.x,
                                          pts[i].transform.position.y - pts[i-1].transform.position.y,
                                          pts[i].transform.position.z - pts[i-1].transform.position.z };
                            
                        if( m_parameterization == SplineParameterization.Centripetal )
                            total += Mathf.Pow(delta[0] * delta[0] + delta[1] * delta[1] + delta[2] * delta[2], 0.25f);
                        else
                            total += Mathf.Pow(delta[0] * delta[0] + delta[1] * delta[1] + delta[2] * delta[2], 0.5f);
            
                        tValues[i] = total;
                    }

                    p1 = tValues[1];
                    p2 = tValues[2];
                }

                // Segment t is mapped linearly from [0,1] onto [p1,p2]. This way t = 0 gives P1
                // and t = 1 gives P2, whatever the spacing. With the example knots 0, 2, 4, 6, t =
                // 0.5 maps to 3.
                pos.x = Interpolate(pts[0].transform.position.x, pts[1].transform.position.x, pts[2].transform.position.x, pts[3].transform.position.x, tValues, p1 + (p2 - p1) * t);
                pos.y = Interpolate(pts[0].transform.position.y, pts[1].transform.position.y, pts[2].transform.position.y, pts[3].transform.position.y, tValues, p1 + (p2 - p1) * t);
                pos.z = Interpolate(pts[0].transform.position.z, pts[1].transform.position.z, pts[2].transform.position.z, pts[3].transform.position.z, tValues, p1 + (p2 - p1) * t);

                return true;
            }
            
            return false;
        }
        
        //! Interpolate the spline coordinate from 4 control points given the parameterized t value.
        float Interpolate( float v0, float v1, float v2, float v3, float[] time, float t )  
        {
            //  			t
            //				^
            //				|
            // P0 ------------|----------------|----------------|-------------- P3
            //        theta0           t – t0            t1 – t          theta1
            // (1-t) * P0 + t * P1 = alpha0
            // (1-t) * P1 + t * P2 = alpha1
            // (1-t) * P2 + t * P3 = alpha2
            // (1-t) * alpha0 + t * alpha1 = beta0
            // (1-t) * alpha1 + t * alpha2 = beta1
            // (1-t) * beta0 + t * beta1	= gamma
            float alpha0 = v0 * (time[1] - t) / (time[1] - time[0]) + v1 * (t - time[0]) / (time[1] - time[0]);
            float alpha1 = v1 * (time[2] - t) / (time[2] - time[1]) + v2 * (t - time[1]) / (time[2] - time[1]);
            float alpha2 = v2 * (time[3] - t) / (time[3] - time[2]) + v3 * (t - time[2]) / (time[3] - time[2]);
            float beta0 = alpha0 * (time[2] - t) / (time[2] - time[0]) + alpha1 * (t - time[0]) / (time[2] - time[0]);
            float beta1 = alpha1 * (time[3] - t) / (time[3] - time[1]) + alpha2 * (t - time[1]) / (time[3] - time[1]);
            float gamma = beta0  * (time[2] - t) / (time[2] - time[1]) + beta1  * (t - time[1]) / (time[2] - time[1]);
        
            return gamma;
        }
        #endregion Evaluation Base Force
        

        #region Upgradeable vars
        [SerializeField]
        int m_versionMajor = 3;
        //! Major version of the spline code - serialization
        public int VersionMajor
        {
            get { return m_versionMajor; }
            set { m_versionMajor = value; }
        }

        [SerializeField]
        int m_versionMinor = 1;
        //! Minor version of the spline code - serialization
        public int VersionMinor
        {
            get { return m_versionMinor; }
            set { m_versionMinor = value; }
        }
 
        [SerializeField]
        int m_versionRevision = 0;
        //! Revision version of the spline code - serialization
        public int VersionRevision
        {
            get { return m_versionRevision; }
            set { m_versionRevision = value; }
        }

        [SerializeField] [Obsolete("Used for upgrading splines only")]
        bool m_looped = false;
        public bool Looped
        {
            get { return m_looped; }
            set { m_looped = value; }
        }

        [SerializeField] [Obsolete("Used for upgrading splines only")]
        List<GameObject> m_eventTriggers;
        //! Remove the given event trigger from the spline.
        [Obsolete("Used for upgrading splines only")]
        public void RemoveEventTrigger(GameObject eventTrigger, bool destroy = true)
        {
            if( !m_eventTriggers.Remove(eventTrigger) ){ }
            
            if( destroy )
                DestroyImmediate(eventTrigger);

            SplineEdited();
        }
        #endregion Upgradeable vars
        
        
        #region Version Update
        //! Does this spline work with the latest running code.
        public bool IsCurrentVersion()
        {
            // All three parts must match exactly, so both older and newer serialized splines count
            // as not current.
            return m_versionMajor == kCurrentVersionMajor &&
                   m_versionMinor == kCurrentVersionMinor &&
                   m_versionRevision == kCurrentVersionRevision;
        }
        
        //! Make this spline the current version.
        public void SetVersionToCurrent()
        {
            m_versionMajor = kCurrentVersionMajor;
            m_versionMinor = kCurrentVersionMinor;
            m_versionRevision = kCurrentVersionRevision;
        }
        
        //! Set a specific version.
        public void SetVersion(int major, int minor, int revision)
        {
            m_versionMajor = major;
            m_versionMinor = minor;
            m_versionRevision = revision;
        }
        #endregion Version Update
    }
}
