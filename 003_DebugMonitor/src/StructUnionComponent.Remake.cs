using System;
using System.Collections;

namespace DebugMonitor
{
	public partial class StructUnionComponent
	{
		/// <summary>
		/// One member's tokens (split on ',', trailing "") become [type, name] with the declarator
		/// joined into the name ("b[4]", "m[2][3]", "f:3"); a member of an inline nested block gives
		/// [prefix., type\v…, name]; a pointer on the struct's first line ([base, 12 or 22, name])
		/// gives [12 or 22, base, name].
		/// </summary>
		private string[] RemakeMemberArray(string[] argMember){
			ArrayList token = new ArrayList();
			int i;
			int iNameIndex = 1;

			//空の要素を除く
			for(i=0;i<argMember.Length;i++){
				if(argMember[i]!=""){
					token.Add(argMember[i]);
				}
			}
			ArrayList result = new ArrayList();
			if(token.Count>=3 && token[0].ToString().EndsWith(".")){
				//入れ子のメンバ：接頭辞、型、名前
				result.Add(token[0]);
				result.Add(token[1]);
				iNameIndex=2;
			}else if(token.Count>=3 && (token[1].ToString()=="12" || token[1].ToString()=="22")){
				//先頭行のポインタ：ポインタ型、元の型、名前
				result.Add(token[1]);
				result.Add(token[0]);
				iNameIndex=2;
			}else{
				result.Add(token[0]);
			}
			//宣言子を名前にまとめる
			string strName="";
			for(i=iNameIndex;i<token.Count;i++){
				strName+=token[i].ToString();
			}
			result.Add(strName);
			return (string[])result.ToArray(typeof(string));
		}
	}
}
