#if NETSTANDARD

using System;

namespace System.Runtime.CompilerServices
{
    // Lets this assembly reach non-public members of the assemblies it names.
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal sealed class IgnoresAccessChecksToAttribute : Attribute
    {
        public IgnoresAccessChecksToAttribute(string assemblyName) { }
    }
}

#endif
