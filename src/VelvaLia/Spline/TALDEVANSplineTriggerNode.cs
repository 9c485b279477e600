using System.Collections.Generic;
using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// A node whose commands are sent by name to the object of each evaluator that passes it. It hangs
    /// under the spline's trigger node root.
    /// </summary>
    public class TALDEVANSplineTriggerNode : MonoBehaviour
    {
        //! Place of the node along the spline, 0..1.
        [SerializeField]
        float m_tVal = 0;
        //! Place of the node along the spline, 0..1.
        public float tVal
        {
            get { return m_tVal; }
            set { m_tVal = value; }
        }

        //! Commands sent when an evaluator passes the node.
        [SerializeField]
        List<TALDEVANSplineCmd> m_commands = new List<TALDEVANSplineCmd>();

        //! Commands waiting for their delay, sent from Update.
        List<TALDEVANSplineDelayedCmd> m_delayedCommands = new List<TALDEVANSplineDelayedCmd>();
        //! Commands waiting for their delay; clearing the list drops them unsent.
        public List<TALDEVANSplineDelayedCmd> DelayedCommands
        {
            get { return m_delayedCommands; }
        }

        //! Place the node at t along the spline.
        public void SetStartTValue(float t)
        {
            m_tVal = t;
        }

        /// <summary>
        /// When the evaluator went past this node, either way, between prevT and curT, each command is
        /// sent to the evaluator's object with the command as its argument: at once, or from Update
        /// once its delay has run out.
        /// </summary>
        public void Evaluate(TALDEVANSplineEval evaluator, float prevT, float curT)
        {
            if( !TALDEVANSplineMath.Passed(prevT, curT, m_tVal) )
                return;

            for( int i = 0; i < m_commands.Count; ++i )
            {
                if( m_commands[i].Delay > 0 )
                    m_delayedCommands.Add(new TALDEVANSplineDelayedCmd { Command = m_commands[i], Evaluator = evaluator, SendTime = Time.time + m_commands[i].Delay });
                else
                    Send(evaluator, m_commands[i]);
            }
        }

        //! Send the delayed commands that are due, to the evaluators still alive.
        void Update()
        {
            for( int i = 0; i < m_delayedCommands.Count; ++i )
            {
                TALDEVANSplineDelayedCmd delayed = m_delayedCommands[i];
                if( Time.time >= delayed.SendTime )
                {
                    m_delayedCommands.RemoveAt(i);
                    --i;

                    if( delayed.Evaluator != null )
                        Send(delayed.Evaluator, delayed.Command);
                }
            }
        }

        //! Call the command's method on every component of the evaluator's object that has it.
        static void Send(TALDEVANSplineEval evaluator, TALDEVANSplineCmd cmd)
        {
            evaluator.SendMessage(cmd.MethodName, cmd, SendMessageOptions.DontRequireReceiver);
        }
    }
}
