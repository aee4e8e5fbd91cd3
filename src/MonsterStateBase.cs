/*
 * Base for the helper controllers, holding the Monster they act on.
 */
using UnityEngine;
using EvtaRio.Library;

namespace Pet
{
	public class MonsterStateBase
	{
		protected Monster monsterThis;

		public MonsterStateBase(Monster monster)
		{
			this.monsterThis = monster;
		}
	}
}
