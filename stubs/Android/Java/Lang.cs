// Stand-in for Mono.Android's Java.Lang / Java.Interop: the Java object base, Java exceptions and ICharSequence.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        public Object() { }
        protected Object(IntPtr javaReference, JniHandleOwnership transfer) => Handle = javaReference;
        public IntPtr Handle { get; private set; }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
    }

    public class Throwable : global::System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public interface ICharSequence : IJavaObject
    {
        int Length();
        char CharAt(int index);
    }
}

namespace Java.Interop
{
    // Placeholder: the app imports the namespace without using a type from it.
    public static class JavaInteropPlaceholder { }
}
