using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

public class MasterBase {

	/// <summary>
	/// Each key names a property on the subclass. Keys with no matching property are ignored.
	/// </summary>
	public void Load(Dictionary<string, string> param){
		foreach (var key in param.Keys) {
			SetField (key, param [key]);
		}
	}

	private void SetField(string key, string value){
		PropertyInfo property = this.GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (property == null) {
			return;
		}
		
		// Empty cells become 0 for numeric types.
		if( value == string.Empty && property.PropertyType != typeof(string) ){
			/// 文字列でない時に値が空ならゼロを代入する
			value = "0";
		}
		
		// Only int, string, double, float and decimal are set. Numbers are parsed with the invariant
		// culture, as the data writes them with a dot.
		if(property.PropertyType == typeof(int)){
			property.SetValue(this, int.Parse(value), null);
		}else if(property.PropertyType == typeof(string)){
			property.SetValue(this, value, null);
		}else if(property.PropertyType == typeof(double)){
			property.SetValue(this, double.Parse(value, CultureInfo.InvariantCulture), null);
		}else if(property.PropertyType == typeof(float)){
			property.SetValue(this, float.Parse(value, CultureInfo.InvariantCulture), null);
		}else if(property.PropertyType == typeof(decimal)){
			property.SetValue(this, decimal.Parse(value, CultureInfo.InvariantCulture), null);
		}
	}
}
