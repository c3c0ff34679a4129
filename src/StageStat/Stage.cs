/*
 * Holds stage index constants and the stage total, plus one static stage-state value shared
 * through its getter and setter; SelectMode lists three selection-mode codes.
 */
using UnityEngine;

namespace StageStat
{
	public class Stage
	{
		public const int Bg01 = 0;
		public const int Bg02 = 1;
		public const int Bg03 = 2;
		public const int Bg04 = 3;
		public const int Bg05 = 4;
		public const int Bg06 = 5;
		public const int Bg07 = 6;
		public const int Bg08 = 7;
		
		//ステージ総数
		public const int MaxNum = 8;

		//ステージ状態
		static int stage_state;

		public static void SetStageState( int arg_stage_state ){ stage_state = arg_stage_state; }
		public static int GetStageState(){ return stage_state; }
	}
	
	public class SelectMode
	{
		public const int Multiple = 1;
		public const int Single   = 2;
		public const int Switch   = 3;
	}
}
