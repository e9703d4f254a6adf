/*
 * Decides whether a current count meets a needed count, picking the comparison by condition ID.
 * IDs listed in _EQ, _GT, _LE or _LT, checked in that order, use that operator, and every other ID
 * uses >=; a current count of 0 always fails first.
 */
using System;
using Zenlebex.Framework.Logging;
using Zenlebex.Framework.SyncEntityFramework;
using Zenlebex.Framework;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	public class SatisfyCondiCompRule
	{
		/// <summary>
		/// IDs 30 and 120 pass while the count stays at or under the need: 5 of 10 passes for ID 30
		/// but fails for an unlisted ID.
		/// </summary>
		private static int[] _LE = new int[] { 30, 120};
		private static int[] _LT = new int[] { };
		private static int[] _EQ = new int[] { };
		private static int[] _GT = new int[] { };
		
		//key = Satisfy condition ID
		public static bool IsSatisfyCondition(int condiID,  uint curCondiCount, uint needCondiCount)
		{
			if (curCondiCount == 0) {
				return false;
			}

			if (Array.IndexOf(_EQ, condiID) >= 0) {
                return curCondiCount == needCondiCount;
            }
			else if (Array.IndexOf(_GT, condiID) >= 0)
            {
                return curCondiCount > needCondiCount;
            }
			else if (Array.IndexOf(_LE, condiID) >= 0)
            {
                return curCondiCount <= needCondiCount;
            }
			else if (Array.IndexOf(_LT, condiID) >= 0)
            {
                return curCondiCount < needCondiCount;
            }
			else
			{
				return curCondiCount >= needCondiCount;
			}
		}

	}
}
