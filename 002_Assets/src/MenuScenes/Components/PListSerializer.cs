/*
 * Converts between XML property lists and Hashtables using Claunia.PropertyList. The two loaders
 * parse a file or a Resources text asset and pass the root to Fill, which walks it recursively
 * through FromPlist; SavePlistToFile goes the other way through ToPlist. Every public method
 * reports failure as a string instead of throwing: an empty string means success, and anything
 * else is an error message. Loaded entries are merged into the caller's Hashtable, so existing
 * keys that are not in the list are kept.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using Claunia.PropertyList;

// Reads and writes XML property lists as Hashtables: <integer> is an int, <real> a float,
// <true/> and <false/> a bool, <string> a string and <dict> a Hashtable.
public class PListSerializer
{
	public static string LoadPlistFromFile(string path, Hashtable hash)
	{
		try {
			return Fill(PropertyListParser.Parse(path), hash);
		} catch (Exception e) {
			return e.Message;
		}
	}

	public static string LoadPlistFromRes(string resourcePath, Hashtable hash)
	{
		TextAsset asset = Resources.Load(resourcePath, typeof(TextAsset)) as TextAsset;
		if (asset == null) return "Resource " + resourcePath + " not found";
		try {
			return Fill(XmlPropertyListParser.ParseString(asset.text), hash);
		} catch (Exception e) {
			return e.Message;
		}
	}

	public static string SavePlistToFile(string path, Hashtable hash)
	{
		try {
			File.WriteAllText(path, ((NSDictionary)ToPlist(hash)).ToXmlPropertyList());
			return string.Empty;
		} catch (Exception e) {
			return e.Message;
		}
	}

	static string Fill(NSObject root, Hashtable hash)
	{
		NSDictionary dict = root as NSDictionary;
		if (dict == null) return "The property list is not a dictionary";
		// A key that is already in hash is overwritten by the value from the list.
		foreach (var entry in dict) hash[entry.Key] = FromPlist(entry.Value);
		return string.Empty;
	}

	static object FromPlist(NSObject o)
	{
		NSNumber number = o as NSNumber;
		if (number != null) {
			if (number.isBoolean()) return number.ToBool();
			if (number.isInteger()) return number.ToInt();
			// A number that is neither boolean nor integer, such as <real>2.5</real>, comes back
			// as the float 2.5f.
			return number.floatValue();
		}
		NSDictionary dict = o as NSDictionary;
		if (dict != null) {
			Hashtable hash = new Hashtable();
			// Fill's result is ignored because dict is already known to be a dictionary, so Fill
			// can only return an empty string here.
			Fill(dict, hash);
			return hash;
		}
		NSArray array = o as NSArray;
		if (array != null) {
			ArrayList list = new ArrayList();
			foreach (NSObject item in array) list.Add(FromPlist(item));
			return list;
		}
		return o.ToString();
	}

	static NSObject ToPlist(object o)
	{
		Hashtable hash = o as Hashtable;
		if (hash != null) {
			NSDictionary dict = new NSDictionary();
			// Keys are cast to string, so a non-string key throws InvalidCastException, which
			// SavePlistToFile catches and returns as its message.
			foreach (DictionaryEntry entry in hash) dict.Add((string)entry.Key, ToPlist(entry.Value));
			return dict;
		}
		if (o is bool) return new NSNumber((bool)o);
		if (o is int) return new NSNumber((int)o);
		// The float is widened to double, so it keeps its float rounding; for example, 0.1f is
		// stored as about 0.10000000149.
		if (o is float) return new NSNumber((double)(float)o);
		return new NSString(o == null ? string.Empty : o.ToString());
	}
}
