/*
 * Declares LitJson helper types: a Condition enum, exporter and importer delegates in untyped
 * internal and generic public forms, per-member reflection metadata and a wrapper factory.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal enum Condition
    {
        InArray = 0,
        InObject = 1,
        NotAProperty = 2,
        Property = 3,
        Value = 4,
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);

    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    internal struct PropertyMetadata
    {
        /// <summary>
        /// Info is only a MemberInfo, so IsField records whether it is a field, and Type keeps the
        /// member's type on its own.
        /// </summary>
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }

    public delegate IJsonWrapper WrapperFactory();
}
