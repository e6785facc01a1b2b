/*
 * Pairs a Guid key with a BinaryFormatter payload. CreateStorage serializes a model into Data, and
 * ExtractFrom turns such bytes back into an object.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data.SQLite;
using System.Data.Linq;
using System.Xml.Serialization;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models
{
	public class Storage
	{
		public Guid ID { get; set; }

		public byte[] Data { get; set; }

		public static Storage CreateStorage<T>(Guid id, T model)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(stream, model);
				using (StreamReader sr = new StreamReader(stream))
				{
					// ToArray copies the whole buffer regardless of the stream position left by
					// Serialize.
					return new Storage() { ID = id, Data = stream.ToArray() };
				}
			}
		}

		public static T ExtractFrom<T>(byte[] data)
		{
			// Null data yields default(T), which is null for reference types.
			if (data == null)
				return default(T);
			using (MemoryStream stream = new MemoryStream(data))
			{
				BinaryFormatter bf = new BinaryFormatter();
				// The cast throws if the stored object is not a T.
				return (T)bf.Deserialize(stream);
			}
		}
	}
}
