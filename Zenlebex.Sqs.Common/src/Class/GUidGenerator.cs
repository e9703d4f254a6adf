/*
 * Hands out unsigned IDs, each the next value above the last one issued that is not in its history
 * list, starting at 1.
 */
using System;
using System.Collections.Generic;
namespace Zenlebex.Sqs.Common.Class{
	public class GUidGenerator {
		private const int MAX_CONTAIN_AMOUNT = 65535;
		private List<UInt32> _guids;
		public GUidGenerator()
		{
			_guids = new List<UInt32>();
		}
		public UInt32 NewGuid () {
			// Once the history exceeds 65535 entries, the oldest are dropped until 32767 remain,
			// and the lowest unused value above 0 is appended so issuing restarts there.
			if(_guids.Count>MAX_CONTAIN_AMOUNT){
				_ReloadGuidsWhenOverflow();
			}
			UInt32 uid=_GetUID((_guids.Count==0 ? 0 : _guids[_guids.Count-1]));
			_guids.Add(uid);
			return uid;
		}
		private void _ReloadGuidsWhenOverflow(){
			while(_guids.Count > 0 && _guids.Count>MAX_CONTAIN_AMOUNT/2){
        		_guids.Remove(_guids[0]);
			}
			_guids.Add(_GetUID(0u));
		}
		private String _GuidStr(){
			String retStr="";
			String split="";
			for(int i=0;i<_guids.Count;i++){
				retStr+=split+_guids[i].ToString();
				split=",";
			}
			return retStr;
		}
		/// <summary>
		/// Steps past every value already in the list, scanning the whole list for each candidate.
		/// </summary>
		private UInt32 _GetUID(UInt32 val){
			UInt32 newUid=val;
			do{
				newUid++;
			}while(_guids.Contains(newUid));
			return newUid;
		}
		public void Clear(){
			_guids.Clear();
		}
	}
}
