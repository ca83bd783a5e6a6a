using System;

namespace UIDataCacheUtil
{
	/// <summary>
	/// Determines what mode the developer is in, design or runtime
	/// </summary>
	public class DesignerUtil
	{
		/// <summary>
		/// Determies whether the app is in the design mode
		/// </summary>
		public static bool IsDesignTime()
		{
			// The check uses the core library that defines int, not the app assembly. Its FullName
			// ends with the public key token, compared in upper case.
			System.Reflection.Assembly coreAssembly = typeof(int).Assembly;
			if (coreAssembly != null &&
				coreAssembly.FullName.ToUpper().EndsWith("B77A5C561934E089")) return true;
			return false;
		}
		
		/// <summary>
		/// Determines whether the app is in the run mode 
		/// </summary>
		public static bool IsRunTime()
		{
			System.Reflection.Assembly coreAssembly = typeof(int).Assembly;
			
			// Same test against a different token. Both methods can return false.
			if (coreAssembly != null && 
				coreAssembly.FullName.ToUpper().EndsWith("969DB8053D3322AC")) return true;
			return false;
		}
	}
}
