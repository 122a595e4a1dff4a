/*
 * Converts objects to and from BinaryFormatter bytes, either as Base64 strings or as raw byte
 * arrays. Both reading methods attach RestrictedBinder, so deserialization fails with a
 * SerializationException as soon as the data names a type outside its allowed set. Saving applies
 * no such restriction.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;

public static class Serializer
{

    public static string Save<T>(T obj)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        bf.Serialize(stream, obj);
        return Convert.ToBase64String(stream.GetBuffer());
    }

	public static T Load<T>(string data) where T : class
	{
		// A null or empty string returns null without reading anything.
		if (!string.IsNullOrEmpty(data))
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new RestrictedBinder(typeof(T));
			try
			{
				MemoryStream stream = new MemoryStream(Convert.FromBase64String(data));
				// The as-cast yields null when the data holds a different allowed type.
				return bf.Deserialize(stream) as T;
			}
			catch (Exception ex)
			{
				// Rethrows as a plain Exception that carries only the message, so the original
				// exception type is not passed on.
				throw new Exception(ex.Message);
			}
		}
		else
		{
			return null;
		}
	}

	public static byte[] ToByteArray<T>(T obj)
	{
		// A null object gives a null array instead of serialized bytes.
		if (obj == null)
			return null;
		BinaryFormatter bf = new BinaryFormatter();
		using (MemoryStream ms = new MemoryStream())
		{
			bf.Serialize(ms, obj);
			return ms.ToArray();
		}
	}

	public static T FromByteArray<T>(byte[] data)
	{
		BinaryFormatter bf = new BinaryFormatter();
		bf.Binder = new RestrictedBinder(typeof(T));
		MemoryStream ms = new MemoryStream();
		ms.Write(data, 0, data.Length);
		ms.Seek(0, SeekOrigin.Begin);
		// A direct cast, unlike Load, so a type mismatch throws InvalidCastException instead of
		// returning null.
		return (T)bf.Deserialize(ms);
	}

	// Only lets the game's own types, primitives and generic collections of them be deserialized
	private sealed class RestrictedBinder : SerializationBinder
	{
		private readonly Type rootType;

		public RestrictedBinder(Type rootType)
		{
			this.rootType = rootType;
		}

		public override Type BindToType(string assemblyName, string typeName)
		{
			// Resolves the type from its assembly-qualified name. A type that cannot be resolved
			// or is not allowed stops deserialization with an exception.
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !IsAllowed(type))
				throw new SerializationException("Type not allowed: " + typeName);
			return type;
		}

		/// <summary>
		/// Allowed are the root type, arrays of allowed types, primitives, enums, string, decimal,
		/// DateTime, any type from this assembly, and generic System.Collections.Generic
		/// collections or Nullable from the core library whose type arguments are all allowed. For
		/// example, List&lt;int&gt; passes (core generic type, primitive argument), while a
		/// List&lt;T&gt; whose argument comes from another assembly fails.
		/// </summary>
		private bool IsAllowed(Type type)
		{
			if (type == rootType)
				return true;
			if (type.IsArray)
				return IsAllowed(type.GetElementType());
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
				return true;
			if (type.Assembly == typeof(Serializer).Assembly)
				return true;
			if (type.IsGenericType && type.Assembly == typeof(object).Assembly &&
				(type.Namespace == "System.Collections.Generic" || type.GetGenericTypeDefinition() == typeof(Nullable<>)))
			{
				foreach (Type argument in type.GetGenericArguments())
				{
					if (!IsAllowed(argument))
						return false;
				}
				return true;
			}
			return false;
		}
	}
}
