/*
 * Tracks how much threat each attacker has built up against one unit and picks which attacker to
 * target. Each OS_Aggro pairs an attacker with its running threat total. OS_AggroList keeps a
 * dictionary for lookup and a serializable list that holds the same entry objects, so a threat
 * change shows in both. Threat only grows here; nothing removes entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class OS_Aggro
{
	public OS_LifeMover target;

	public float threat;

	public OS_Aggro(OS_LifeMover t, float threat)
	{
		this.target = t;
		this.threat = threat;
	}
}

[Serializable]
public class OS_AggroList
{
	public List<OS_Aggro> aggros;

	private Dictionary<OS_LifeMover, OS_Aggro> _aggros;

	public OS_AggroList()
	{
		this._aggros = new Dictionary<OS_LifeMover, OS_Aggro>();
		this.aggros = new List<OS_Aggro>();
	}

	public void add(OS_LifeMover m, float threat)
	{
		if (this._aggros.ContainsKey(m))
		{
			this._aggros[m].threat += threat;
		}
		else
		{
			this._aggros.Add(m, new OS_Aggro(m, threat));
			// The list gets the same instance as the dictionary, so later threat additions through
			// the dictionary also appear in the list.
			this.aggros.Add(this._aggros[m]);
		}
	}

	public OS_LifeMover getAttackTarget()
	{
		// Starting at negative infinity lets any finite threat win. On equal threat, the entry
		// found first is kept.
		float maxThreat = float.NegativeInfinity;
		OS_LifeMover result = null;
		using (Dictionary<OS_LifeMover, OS_Aggro>.ValueCollection.Enumerator enumerator = this._aggros.Values.GetEnumerator())
		{
            while (enumerator.MoveNext())
			{
				OS_Aggro current = enumerator.Current;
                if (current.threat > maxThreat && current.target != null && current.target.gameObject.activeInHierarchy)
				{
					maxThreat = current.threat;
					result = current.target;
				}
			}
		}
		return result;
	}

	public bool shouldChangeAttackTarget(OS_LifeMover currentTarget, OS_LifeMover newAttacker)
	{
		// Returns true at once when the current target has no entry. Otherwise both attackers must
		// have entries, be non-null and be active, and the new attacker's threat must be strictly
		// higher.
		return !this._aggros.ContainsKey(currentTarget) || (this._aggros.ContainsKey(currentTarget) && this._aggros.ContainsKey(newAttacker) && this._aggros[newAttacker].target != null && this._aggros[currentTarget].target != null && this._aggros[newAttacker].target.gameObject.activeInHierarchy && this._aggros[currentTarget].target.gameObject.activeInHierarchy && this._aggros[newAttacker].threat > this._aggros[currentTarget].threat);
	}
}
