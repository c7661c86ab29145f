using UnityEngine;

/// <summary>
/// Compact attribute. 
/// Use this to anotate a float and a compact visualization 
/// in the inspector will be provided
/// </summary>
public class CompactAttribute : PropertyAttributeExtends
{
		public  CompactAttribute(string description = "") : base(description){}
}

/// <summary>
/// Slider attribute 
/// </summary>
public class MultiRangeAttribute : PropertyAttributeExtends
{
		/// <summary>
		/// Inspector slider bounds; they are ints, so fractional limits such as 0.5 cannot be
		/// expressed.
		/// </summary>
		public int min;
		public int max;
		
		public  MultiRangeAttribute(int min, int max, string description = "") : base(description) {
				this.min = min;
				this.max = max;
		}
}

/// <summary>
/// Shared base that carries the optional description shown with the field; empty when none is
/// given.
/// </summary>
public class PropertyAttributeExtends : PropertyAttribute
{
		public string description;
		
		public PropertyAttributeExtends(string description = ""){
				this.description = description;
		}
}
