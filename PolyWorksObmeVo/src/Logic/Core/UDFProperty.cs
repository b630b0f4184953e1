/*
 * Resolves a dotted property path on an object one segment at a time, reading each segment through
 * Objects.HasProp; GetValue returns only the value found, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanroVel.Inspector;

namespace PolyWorksObmeVo.Logic.Core
{
	class UDFProperty
	{
		public static object GetValue(string id, object obj)
		{
			object result = null;
			HasValue(id, obj, out result);

			return result;
		}

		/// <summary>
		/// For "A.B.C", A is read first and "B.C" is resolved on A's value. If A's value is a
		/// List&lt;CustomProperty&gt;, the whole remainder "B.C" is looked up as one property name.
		/// A missing list entry or a null A still counts as valid, with a null value.
		/// </summary>
		public static bool HasValue(string id, object obj, out object value)
		{
			string dotProps = id;

			bool valid = false;
			int posDot = dotProps.IndexOf('.');

			value = null;

			if (obj == null)
			{
				return false;
			}

			// Propiedad con punto
			if (posDot > -1)
			{
				string firstProps = dotProps.Substring(0, posDot);
				string nextProps = dotProps.Substring(posDot + 1);
				object value2 = null;
				valid = PWInspector.Common.Util.Objects.HasProp(obj, firstProps, out value2);
				if (valid)
				{
					if (value2 is List<CustomProperty>)
					{
						var prop = ((List<CustomProperty>)(value2)).FirstOrDefault(e => e.Name == nextProps);
						if (prop != null)
						{
							value = prop.Value;
						}
					}
					else
					{
						if (value2 == null)
						{
							value = null;
						}
						else
						{
							valid = HasValue(nextProps, value2, out value);
						}
					}
				}
			}
			else
			{
				valid = PWInspector.Common.Util.Objects.HasProp(obj, dotProps, out value);
			}

			return valid;
		}
	}
}
