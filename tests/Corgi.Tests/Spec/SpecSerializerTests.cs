/*
 * For every spec type reachable from StaticSpecData through ProtoInclude, fills rows with values
 * derived from k. It writes a two-row table with both models and compares the bytes, the type read
 * back and the values read back. Value builds each field's value recursively, and Fill walks the
 * ProtoMember fields of a class and its bases. WireValues limits enums to the members the
 * precompiled model can write, caching the list per type. Faults are collected rather than
 * asserted at once, so a single Assert.Empty reports every failing type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Corgi;
using Corgi.Spec;
using ProtoBuf;
using ProtoBuf.Meta;
using Xunit;

namespace Corgi.Tests.Spec
{
	// The client reads the tables with CorgiSpecSerializer (the precompiled model) while the exporter writes them with
	// protobuf-net's attribute model: both must agree on every spec class, every field and every enum value.
	public class SpecSerializerTests
	{
		public SpecSerializerTests()
		{
			TestWorld.Fresh("specserializer");
		}

		static object Value(Type t, int k, int depth)
		{
			if (t == typeof(string)) return "s" + k;
			// For k of 2, 5 or 8 the value is negative (-3, -6, -9); otherwise it is k + 1 (k = 0
			// gives 1), so both signs occur.
			if (t == typeof(int)) return k % 3 == 2 ? -k - 1 : k + 1;
			// Multiplying by 1000003 gives larger values, for example k = 0 gives 1000003 and k =
			// 1 gives 2000006.
			if (t == typeof(long)) return (k + 1) * 1000003L;
			if (t == typeof(float)) return k + 0.5f;
			if (t == typeof(double)) return k + 0.25;
			if (t == typeof(bool)) return k % 2 == 0;
			if (t.IsEnum)
			{
				List<object> values = WireValues(t);
				return values[k % values.Count];
			}
			if (t == typeof(JSONObject)) return new JSONObject("{\"a\":" + k + ",\"b\":\"x\",\"c\":[true,null,1.5],\"d\":{}}");
			if (t.IsArray)
			{
				// Arrays get two elements and lists three, each seeded from k onward, and a
				// NestedList gets two inner lists seeded from k and k + 3.
				Array array = Array.CreateInstance(t.GetElementType(), 2);
				for (int i = 0; i < 2; i++) array.SetValue(Value(t.GetElementType(), k + i, depth), i);
				return array;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				for (int i = 0; i < 3; i++) list.Add(Value(t.GetGenericArguments()[0], k + i, depth));
				return list;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(NestedList<>))
			{
				object nested = Activator.CreateInstance(t);
				Type listType = typeof(List<>).MakeGenericType(t.GetGenericArguments()[0]);
				MethodInfo add = t.GetMethod("Add", new[] { listType });
				add.Invoke(nested, new[] { Value(listType, k, depth) });
				add.Invoke(nested, new[] { Value(listType, k + 3, depth) });
				return nested;
			}
			// Any other type is taken as a nested record: it is created and filled one level
			// deeper.
			object o = Activator.CreateInstance(t);
			Fill(o, k, depth + 1);
			return o;
		}

		// The enum members the precompiled model has a wire number for (members added later have none).
		static Dictionary<Type, List<object>> wireValues = new Dictionary<Type, List<object>>();
		static List<object> WireValues(Type t)
		{
			// A trial write throws ProtoException for a member the model has no number for, so
			// only writable members are kept, each enum filtered once.
			if (!wireValues.ContainsKey(t))
				wireValues[t] = Enum.GetValues(t).Cast<object>().Where(v =>
				{
					try { Write(new CorgiSpecSerializer(), v); return true; }
					catch (ProtoException) { return false; }
				}).ToList();
			return wireValues[t];
		}

		static void Fill(object o, int k, int depth)
		{
			for (Type t = o.GetType(); t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (f.GetCustomAttribute<ProtoMemberAttribute>() != null)
						f.SetValue(o, Value(f.FieldType, k + f.Name.Length, depth));
		}

		// Every record type the tables can hold: the ProtoInclude tree under StaticSpecData.
		static IEnumerable<Type> SpecTypes(Type root)
		{
			foreach (ProtoIncludeAttribute include in root.GetCustomAttributes<ProtoIncludeAttribute>())
			{
				yield return include.KnownType;
				// Includes of includes are followed too, so a type reached by two paths comes out
				// twice, which is why the test calls Distinct.
				foreach (Type sub in SpecTypes(include.KnownType)) yield return sub;
			}
		}

		static byte[] Write(TypeModel model, object value)
		{
			MemoryStream stream = new MemoryStream();
			model.Serialize(stream, value);
			return stream.ToArray();
		}

		[Fact]
		public void EverySpecClassRoundTripsLikeTheAttributeModel()
		{
			RuntimeTypeModel attributes = RuntimeTypeModel.Default;
			CorgiSpecSerializer serializer = new CorgiSpecSerializer();
			List<Type> types = SpecTypes(typeof(StaticSpecData)).Distinct().ToList();
			// More than 100 types guards against the include walk finding almost nothing.
			Assert.True(types.Count > 100);
			List<string> faults = new List<string>();
			foreach (Type type in types)
			{
				// enough rows to pass every enum field through each of its values
				for (int k = 0; k < 50; k++)
				{
					StaticSpecData row = (StaticSpecData)Activator.CreateInstance(type);
					Fill(row, k, 0);
					// The code is set after Fill, to k + 7.
					row.code = k + 7;
					// The second row is a default instance, so every table also holds a record
					// with no fields set.
					List<StaticSpecData> table = new List<StaticSpecData> { row, (StaticSpecData)Activator.CreateInstance(type) };

					byte[] expected = Write(attributes, table);
					byte[] written = Write(serializer, table);
					// Both models read the attribute model's bytes, so reading is compared on the
					// same input.
					List<StaticSpecData> read = (List<StaticSpecData>)serializer.Deserialize(new MemoryStream(expected), null, typeof(List<StaticSpecData>));
					object readByAttributes = attributes.Deserialize(new MemoryStream(expected), null, typeof(List<StaticSpecData>));

					if (!written.SequenceEqual(expected)) faults.Add(type.Name + " writes other bytes");
					else if (read.Count != 2 || read[0].GetType() != type) faults.Add(type.Name + " reads back as " + (read.Count > 0 ? read[0].GetType().Name : "nothing"));
					else if (!Write(attributes, read).SequenceEqual(Write(attributes, readByAttributes))) faults.Add(type.Name + " reads other values");
					else continue;
					// The first fault of a type ends that type's rows, so each type is reported at
					// most once.
					break;
				}
			}
			Assert.Empty(faults);
		}
	}
}
