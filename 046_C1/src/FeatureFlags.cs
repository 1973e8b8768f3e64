/*
 * Combinable bit flags, one bit per feature; Default is Feature2 | Feature3, value 6.
 */
using System;

[Flags()]
internal enum FeatureFlags
{
	None = 0,
	
	Feature1 = 1,
	
	Feature2 = 2,
	
	Feature3 = 4,
	
	Feature4 = 8,
	
	Feature5 = 16,
	
	Feature6 = 32,
	
	Feature7 = 64,
	
	Default = (Feature2 
				| Feature3)
}
