/*
 * Stores objects as XML text in PlayerPrefs. Save serializes with XmlSerializer and keeps the
 * UTF-8 text under the given key, and Load decodes and deserializes it back.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class XMLPrefs  {

	public static void Save<T> (string name, T instance) {
		XmlSerializer	serializer = new XmlSerializer (typeof (T));
		using (MemoryStream stream = new MemoryStream ()) {
			serializer.Serialize (stream, instance);
			PlayerPrefs.SetString (name, Encoding.UTF8.GetString (stream.ToArray ()));
		}
	}

	public static T Load<T> (string name) {
		// A missing key returns default(T), which is null for reference types, instead of
		// throwing.
		if (!PlayerPrefs.HasKey (name))
			return default (T);
		XmlSerializer serializer = new XmlSerializer (typeof (T));
		using (MemoryStream stream =
		       new MemoryStream (Encoding.UTF8.GetBytes (PlayerPrefs.GetString (name)))) {
			XmlReaderSettings settings = new XmlReaderSettings ();
			// DTDs are refused and no external resolver is used while reading the stored XML.
			settings.ProhibitDtd = true;
			settings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create (stream, settings)) {
				return (T)serializer.Deserialize (reader);
			}
		}
	}
}
