/*
 * Binds the Java streaming configuration class and its nested builder to managed code over JNI. A
 * caller gets a builder from Builder(), and the builder's internal constructor creates the Java
 * builder object. Each builder setter forwards its argument to the Java method of the same name
 * and wraps the builder that the Java call returns. Build wraps the returned Java configuration as
 * a StreamingConfiguration. Java class references and method ids are looked up on first use and
 * cached in static fields. Reading SystemClockJumpDetection calls into Java on every access.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace jalvoLio.Streaming
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration']"
    [global::Android.Runtime.Register("com/jalvolio/streaming/StreamingConfiguration", DoNotGenerateAcw=true)]
    public sealed class StreamingConfiguration : global::jalvoLio.Utils.Cpp.CppJavaBinder, global::jalvoLio.Streaming.IStreamingConfiguration {
        /// <summary>
        /// JNIEnv.FindClass fills this on the first read of class_ref and reuses it afterwards,
        /// because the field is passed by ref. It belongs to the outer class and is separate from
        /// the builder's own field of the same name.
        /// </summary>
        internal static IntPtr java_class_handle;


        /// <summary>
        /// Each call creates a new builder object, and with it a new Java builder, through the
        /// internal constructor.
        /// </summary>
        public static global::jalvoLio.Streaming.IStreamingConfigurationBuilder Builder() {
			return new global::jalvoLio.Streaming.StreamingConfiguration.StreamingConfigurationBuilder();
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration']/method[@name='getSystemClockJumpDetection' and count(parameter)=0]"
        public bool SystemClockJumpDetection {
			get {
				// Nothing is cached here: every read goes through SystemClockJumpDetectionNative
				// and so makes a JNI call.
				return SystemClockJumpDetectionNative;
			}
        }


        /// <summary>
        /// The Java class reference used for every method id lookup in this class; FindClass
        /// resolves it only once.
        /// </summary>
        internal static IntPtr class_ref {
            get {
				return JNIEnv.FindClass ("com/jalvolio/streaming/StreamingConfiguration", ref java_class_handle);
            }
        }

		/// <summary>
		/// ThresholdClass and ThresholdType tell the wrapper which Java class and managed type this
		/// binding covers. DestroyCppObject compares the runtime type with ThresholdType to choose
		/// how to call Java.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (StreamingConfiguration); }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped, for example when Build returns the Java
		/// configuration. The transfer argument says whether this wrapper takes over the given
		/// reference.
		/// </summary>
		protected StreamingConfiguration(IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method id for getSystemClockJumpDetection, resolved on the first read; zero means it has
		/// not been looked up yet.
		/// </summary>
		static IntPtr id_getSystemClockJumpDetection;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration']/method[@name='getSystemClockJumpDetection' and count(parameter)=0]"
		private bool SystemClockJumpDetectionNative {
			// ()Z is the JNI signature for a method with no arguments that returns a boolean,
			// which CallBooleanMethod returns as a bool.
			[global::Android.Runtime.Register ("getSystemClockJumpDetection", "()Z", "GetGetSystemClockJumpDetectionNativeHandler")] get {
				if (id_getSystemClockJumpDetection == IntPtr.Zero)
					id_getSystemClockJumpDetection = JNIEnv.GetMethodID (class_ref, "getSystemClockJumpDetection", "()Z");
				return JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_getSystemClockJumpDetection);
			}
		}
		/// <summary>
		/// Cached delegate for the destroyCppObject callback from Java into managed code, built
		/// once by the handler getter below.
		/// </summary>
		static Delegate cb_destroyCppObject;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of DestroyCppObject. The delegate is created only on the
		/// first call and then reused.
		/// </summary>
		static Delegate GetDestroyCppObjectHandler ()
		{
			if (cb_destroyCppObject == null)
				cb_destroyCppObject = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DestroyCppObject);
			return cb_destroyCppObject;
		}

		/// <summary>
		/// Entry point from Java. It looks up the managed wrapper for the Java this without taking
		/// ownership of that reference (DoNotTransfer), then calls DestroyCppObject on it.
		/// </summary>
		static void n_DestroyCppObject (IntPtr jnienv, IntPtr native__this)
		{
			global::jalvoLio.Streaming.StreamingConfiguration __this = global::Java.Lang.Object.GetObject<global::jalvoLio.Streaming.StreamingConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DestroyCppObject ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method id for destroyCppObject, resolved on the first call to DestroyCppObject.
		/// </summary>
		static IntPtr id_destroyCppObject;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration']/method[@name='destroyCppObject' and count(parameter)=0]"
		[global::Android.Runtime.Register ("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
		protected override void DestroyCppObject ()
		{
			if (id_destroyCppObject == IntPtr.Zero)
				id_destroyCppObject = JNIEnv.GetMethodID (class_ref, "destroyCppObject", "()V");

			// When the object is exactly this type, a normal virtual call lets Java dispatch the
			// method. For a managed subclass, the call goes nonvirtually through ThresholdClass,
			// so this class's Java method runs instead of dispatching back into the managed
			// override and recursing.
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_destroyCppObject);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "destroyCppObject", "()V"));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration.Builder']"
		[global::Android.Runtime.Register ("com/jalvolio/streaming/StreamingConfiguration$Builder", DoNotGenerateAcw=true)]
		public sealed class StreamingConfigurationBuilder : global::Java.Lang.Object, global::jalvoLio.Streaming.IStreamingConfigurationBuilder {
			/// <summary>
			/// Class handle for the builder's Java class, separate from the outer class's
			/// java_class_handle; it is filled on the first read of class_ref.
			/// </summary>
			internal static IntPtr java_class_handle;



			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/jalvolio/streaming/StreamingConfiguration$Builder", ref java_class_handle);
				}
			}

			/// <summary>
			/// Same roles as the outer class's threshold members, scoped to the Java builder class
			/// and the builder type.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (StreamingConfigurationBuilder); }
			}

			/// <summary>
			/// Wraps a Java builder that already exists, for example one returned by a setter's
			/// Java call.
			/// </summary>
			protected StreamingConfigurationBuilder(IntPtr javaReference, JniHandleOwnership transfer) : 
					base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Constructor id for the Java builder's no-argument &lt;init&gt;, looked up once.
			/// </summary>
			static IntPtr id_ctor;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration.Builder']/constructor[@name='StreamingConfiguration.Builder' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			internal unsafe StreamingConfigurationBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base is constructed with no handle, so Handle is normally zero and the Java
				// object is created below. If a handle is already set, no second Java object is
				// made.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// A managed subclass creates its own Java peer class, found from its runtime
					// type, instead of the builder class.
					if (GetType () != typeof (StreamingConfigurationBuilder)) {
						SetHandle (
								JNIEnv.StartCreateInstance (GetType (), "()V"),
								JniHandleOwnership.TransferLocalRef);
						JNIEnv.FinishCreateInstance (Handle, "()V");
						return;
					}

					if (id_ctor == IntPtr.Zero)
						id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
					// StartCreateInstance and FinishCreateInstance create the Java object in two
					// steps, with SetHandle in between. TransferLocalRef makes this wrapper take
					// over the new local reference before creation finishes.
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, id_ctor),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
				} finally {
				}
			}

			/// <summary>
			/// Method id for Java build(), which returns the Java configuration object.
			/// </summary>
			static IntPtr id_build;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration.Builder']/method[@name='build' and count(parameter)=0]"
			[global::Android.Runtime.Register ("build", "()Lcom/jalvolio/streaming/StreamingConfiguration;", "")]
			StreamingConfiguration BuildNative ()
			{
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lcom/jalvolio/streaming/StreamingConfiguration;");
				try {
					// CallObjectMethod returns a local reference. GetObject wraps it as a
					// StreamingConfiguration and, with TransferLocalRef, takes over that reference
					// so it is not left open.
					return global::Java.Lang.Object.GetObject<global::jalvoLio.Streaming.StreamingConfiguration> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_build), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Method id for the String[] overload of restrictedPublishersList; the List overload
			/// keeps its own id below.
			/// </summary>
			static IntPtr id_restrictedPublishersList_arrayLjava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration.Builder']/method[@name='restrictedPublishersList' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
			[global::Android.Runtime.Register ("restrictedPublishersList", "([Ljava/lang/String;)Lcom/jalvolio/streaming/StreamingConfiguration$Builder;", "")]
			unsafe StreamingConfiguration.StreamingConfigurationBuilder RestrictedPublishersListNative (params string[] p0)
			{
				if (id_restrictedPublishersList_arrayLjava_lang_String_ == IntPtr.Zero)
					id_restrictedPublishersList_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "restrictedPublishersList", "([Ljava/lang/String;)Lcom/jalvolio/streaming/StreamingConfiguration$Builder;");
				// NewArray copies the managed strings into a new Java String array held as a local
				// reference.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					global::jalvoLio.Streaming.StreamingConfiguration.StreamingConfigurationBuilder __ret = global::Java.Lang.Object.GetObject<global::jalvoLio.Streaming.StreamingConfiguration.StreamingConfigurationBuilder> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_restrictedPublishersList_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					// After the call, the Java array's contents are copied back into p0 and its
					// local reference is freed. Both steps are skipped when p0 is null.
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}


			/// <summary>
			/// Method id for the java.util.List overload of restrictedPublishersList.
			/// </summary>
			static IntPtr id_restrictedPublishersList_Ljava_util_List_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration.Builder']/method[@name='restrictedPublishersList' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
			[global::Android.Runtime.Register ("restrictedPublishersList", "(Ljava/util/List;)Lcom/jalvolio/streaming/StreamingConfiguration$Builder;", "")]
			unsafe StreamingConfiguration.StreamingConfigurationBuilder RestrictedPublishersListNative (global::System.Collections.Generic.IList<string> p0)
			{
				if (id_restrictedPublishersList_Ljava_util_List_ == IntPtr.Zero)
					id_restrictedPublishersList_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "restrictedPublishersList", "(Ljava/util/List;)Lcom/jalvolio/streaming/StreamingConfiguration$Builder;");
				// The managed list becomes a local java.util.List reference. The finally block
				// frees it unconditionally, unlike the array overload, which frees only for a
				// non-null argument.
				IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					global::jalvoLio.Streaming.StreamingConfiguration.StreamingConfigurationBuilder __ret = global::Java.Lang.Object.GetObject<global::jalvoLio.Streaming.StreamingConfiguration.StreamingConfigurationBuilder> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_restrictedPublishersList_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}


			static IntPtr id_setSystemClockJumpDetection_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration.Builder']/method[@name='setSystemClockJumpDetection' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register ("setSystemClockJumpDetection", "(Z)Lcom/jalvolio/streaming/StreamingConfiguration$Builder;", "")]
			unsafe StreamingConfiguration.StreamingConfigurationBuilder SetSystemClockJumpDetectionNative (bool p0)
			{
				if (id_setSystemClockJumpDetection_Z == IntPtr.Zero)
					id_setSystemClockJumpDetection_Z = JNIEnv.GetMethodID (class_ref, "setSystemClockJumpDetection", "(Z)Lcom/jalvolio/streaming/StreamingConfiguration$Builder;");
				// A bool argument creates no local reference, so there is nothing to release and
				// no finally block is needed.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				global::jalvoLio.Streaming.StreamingConfiguration.StreamingConfigurationBuilder __ret = global::Java.Lang.Object.GetObject<global::jalvoLio.Streaming.StreamingConfiguration.StreamingConfigurationBuilder> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_setSystemClockJumpDetection_Z, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			}

			/// <summary>
			/// A string[] argument binds to the params string[] overload ahead of
			/// IList&lt;string&gt;, so this setter always takes the array path. Chaining then
			/// continues on the builder that the Java method returns.
			/// </summary>
			public IStreamingConfigurationBuilder RestrictedPublishersList (string[] value)
			{
				return RestrictedPublishersListNative (value);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingConfiguration.Builder']/method[@name='setSystemClockJumpDetection' and count(parameter)=1 and parameter[1][@type='boolean']]"
			public IStreamingConfigurationBuilder SystemClockJumpDetection (bool value)
			{
				// Returns a wrapper for whatever builder the Java setter returned, typed as the
				// builder interface.
				return SetSystemClockJumpDetectionNative (value);
			}

			public IStreamingConfiguration Build ()
			{
				// Each call runs Java build() again and wraps whatever object it returns.
				return BuildNative ();
			}
		}
	}
}
