/*
 * Maps an enum value to the text of the DescriptionAttribute on its member, falling back to the
 * member name when the member has none.
 */
using UnityEngine;
using System;
using System.ComponentModel;
using System.Reflection;

public class DescriptionUtil {

	
	public static string getDescription(Enum value){
		
		FieldInfo fi = value.GetType().GetField(value.ToString());

        DescriptionAttribute[] attributes =
        	(DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute),false);

        if (attributes != null && attributes.Length > 0){
        	
        	// Only the first attribute found is returned.
        	return attributes[0].Description;
        
        }
	     
		else{
			
			return value.ToString();
			
		}
		
	}
}
