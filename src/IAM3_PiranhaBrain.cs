/*
 * Handles spline commands for a piranha. Start randomly decides whether to jump, and if it does,
 * spawns the command's effect. End spawns its effect only when that jump happened.
 */
using UnityEngine;
using VelvaLia.Util.Impl;
using VelvaLia.Spline;

[RequireComponent(typeof(Animator))]
public class IAM3_PiranhaBrain : MonoBehaviour 
{
	private bool m_didRandomJump = false;
	
	public void RandomJumpStart(TALDEVANSplineCmd cmd)
	{
		// The integer Range excludes its maximum, so it yields 1 to 9. Values 1 to 5 pass, giving
		// a 5 in 9 chance to jump.
		if(Random.Range(1,10) < 6)
		{
			GetComponent<Animator>().SetTrigger("Jump");
			if(cmd.GameObj != null)
			{
				GameObject newObj;
				if(cmd.Locator != null)
				{
					newObj = Instantiate(cmd.GameObj, cmd.Locator.transform.position, cmd.Locator.transform.rotation) as GameObject;
				}
				else
				{
					// With no locator, the effect spawns at the piranha with no rotation.
					newObj = Instantiate(cmd.GameObj, this.transform.position, Quaternion.identity) as GameObject;
				}
				// Spawned effects are destroyed after 2 seconds.
				TALDEVANGameObject.Exterminate(newObj, 2f);
			}
			m_didRandomJump = true;
		}
		else
		{
			//We didn't jump, don't bother with the end jump ballistic.
			m_didRandomJump = false;
		}
	}
	
	public void RandomJumpEnd(TALDEVANSplineCmd cmd)
	{
		if(m_didRandomJump && cmd.GameObj != null)
		{
			GameObject newObj;
			if(cmd.Locator != null)
			{
				newObj = Instantiate(cmd.GameObj, cmd.Locator.transform.position, cmd.Locator.transform.rotation) as GameObject;
			}
			else
			{
				newObj = Instantiate(cmd.GameObj, this.transform.position, Quaternion.identity) as GameObject;
			}
			TALDEVANGameObject.Exterminate(newObj, 2f);
		}
	}
}
