using UnityEngine;

public class EnumSet {
	public class ComboNameLow : EnumSet
	{
		//up to head5	
		public const int Arm3	= 1;
		public const int Arm4	= 2;
		public const int Arm5	= 3;
		public const int Leg3	= 4;
		public const int Leg4	= 5;
		public const int Leg5	= 6;
		public const int Torso3 = 7;
		public const int Torso4 = 8;
		public const int Torso5	= 9;
		public const int Head3	= 10;
		public const int Head4	= 11;
		public const int Head5	= 12;
		
		public static int GetRandomLow()
		{
			// Random.Range with ints excludes the upper bound, so this yields 1 to 12.
			return Random.Range(1, Head5 + 1);
		}	
	};
	
	public class ComboNameHigh : EnumSet
	{
		const int i					= 1000;
		/// <summary>
		/// High ids count down from 999 so they never meet the low range of 1 to 12.
		/// </summary>
		public const int Spider		=  999;
		
		public const int Humanoid1	=  998;
		public const int Humanoid2	=  997;
		
		public const int Legless1	=  996;
		public const int Legless2	=  995;
		
		public const int FourArmed1	=  994;
		public const int FourArmed2	=  993;
		
		public const int Abomination=  992;
		
		public const int TwoHeaded1	=  991;
		public const int TwoHeaded2	=  990;
		
		public static int GetRandomHigh()
		{
			// Random.Range with ints excludes the upper bound, so this yields 990 to 999.
			return Random.Range(TwoHeaded2, Spider + 1);
		}
	}
}
