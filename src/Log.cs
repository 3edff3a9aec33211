/*
 * Sends debug text to Unity's console with a blue bold "Log:" prefix, and every entry point
 * returns at once when ENABLED is false. The params overload builds a numbered format template in
 * which arrays become space-joined items and nulls become "null". The single-object overload turns
 * generic Lists into arrays so they print the same way. Print then passes values and strings
 * through ToString, and dumps any other object as its public instance properties.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System;

public static class Log
{
    public static bool ENABLED = true;

    public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true)
    {
        UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest);
    }

	public static void Debug(params object[] args)
	{
		if(!ENABLED)
		{
			return;
		}

		string template = string.Empty;
		var list = new List<object>();

		for (int i = 0; i < args.Length; i++)
		{
			// Each argument gets its own slot with spaces around it. For example, ("a", 3) builds
			// " {0}  {1} " and prints " a  3 ".
			template += " {" + i + "} ";

			Array argArray = args[i] as Array;

			if(argArray != null)
			{
				list.Add(ArrayToString(argArray));
			}
			else if(args[i] != null)
			{
				list.Add(args[i]);
			}
			else
			{
				list.Add("null");
			}
		}

		var toPrint =  string.Format(template, list.ToArray());
		Print(toPrint);
	}

	public static void Debug(object template)
	{
		if(!ENABLED)
		{
			return;
		}

		if(template == null)
		{
			Print("null");
			return;
		}

		// Only objects whose generic definition is List<> pass IsList. Their items are copied into
		// an object[] so the array branch below prints them.
		if(IsList(template))
		{
			var castTemp = (IList)template;
			object[] temp = new object[castTemp.Count];
			
			for (int i = 0; i < castTemp.Count; i++) 
			{
				temp[i] = castTemp[i];
			}
			
			template = temp;
		}

		var obj = template as Array;

		if(obj != null)
		{
			var str = ArrayToString(obj);
			Print(str);
		}
		else
		{
			Print(template);		
		}
	}

	private static void Print(object print)
	{
		if(!ENABLED)
		{
			return;
		}

		UnityEngine.Debug.Log("<color=blue><b>Log: </b></color>" + GetLogFor(print));
	}

	/// <summary>
	/// Strings and value types print with ToString. Any other object prints one "Name = Value" line
	/// per public instance property read by reflection, so a type with no public properties prints
	/// an empty string.
	/// </summary>
	private static string GetLogFor(object target)
	{
		if(target.GetType().IsPrimitive || target.GetType().IsValueType || target is string)
		{
			return target.ToString();
		}

		var properties = target.GetType()
			.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
				.Select(property => new { 
				Name = property.Name,
				Value = property.GetValue(target, null)
			});
		
		var display = new StringBuilder();

		foreach(var item in properties)
		{
			display.Append(item.Name).Append(" = ").Append(item.Value).AppendLine();
		}
		
		return display.ToString();
	}

	/// <summary>
	/// Every item, including the first, is preceded by a space, so {1, 2} gives " 1 2".
	/// </summary>
	private static string ArrayToString(Array arr)
	{
		string str = string.Empty;

		foreach (var item in arr) 
		{
			if(item != null)
			{
				str += " " + item.ToString();
			}
			else
			{
				str += " null";
			}
		}

		return str;
	}

	/// <summary>
	/// This matches List&lt;T&gt; itself and no other IList, because the generic definition must be
	/// List&lt;&gt;.
	/// </summary>
	private static bool IsList(object o)
	{
		if(o == null) return false;
		return o is IList && o.GetType().IsGenericType && o.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>));
	}
	
	private static bool IsDictionary(object o)
	{
		if (o == null) return false;
		return o is IDictionary && o.GetType().IsGenericType && o.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(Dictionary<,>));
	}
}
