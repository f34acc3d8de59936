/*
 * Defines a class whose static Initialize method and constructor have empty bodies and are marked
 * NoInlining, so calls to them remain real calls.
 */
using System.Windows;
using System.Windows.Controls;
namespace RuntimeSupport
{
    class RuntimeGuard
    {
        static bool isActive;
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        { }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RuntimeGuard()
        { }
    }
}
