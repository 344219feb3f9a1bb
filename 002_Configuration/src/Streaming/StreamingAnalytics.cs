/*
 * Exposes a Java streaming-analytics object to C# through JNI: the class holds a handle to a Java
 * com/jalvolio/streaming/StreamingAnalytics instance and forwards construction, property access
 * and method calls to it. The private *Native members resolve a JNI method ID on first use and
 * cache it in a static field. They then marshal arguments into a stack-allocated JValue array and
 * invoke the Java method on Handle. Public members sit above them and adapt types: read-only label
 * dictionaries become IDictionary, the Java int state becomes the State enum, and -1 heartbeat
 * values become null. Java local references made for strings and maps are released in finally
 * blocks, and GC.KeepAlive holds managed arguments until the Java call returns. The StateChanged
 * event connects C# handlers to Java listeners through StreamingListenerAdapter, and Java can call
 * back into DestroyCppObject through a registered connector.
 */
using System;
using Android.Runtime;

namespace jalvoLio.Streaming
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']"
	[global::Android.Runtime.Register ("com/jalvolio/streaming/StreamingAnalytics", DoNotGenerateAcw=true)]
	public sealed class StreamingAnalytics : global::jalvoLio.Utils.Cpp.CppJavaBinder, jalvoLio.Streaming.IStreamingAnalytics {
		/// <summary>
		/// Backing store for class_ref. JNIEnv.FindClass fills it on the first access and returns
		/// it on later accesses, so the lookup of the Java class by name is not repeated on every
		/// call. IntPtr.Zero means the class has not been looked up yet.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Hides the base class's class_ref with this Java class. The method-ID lookups in this
		/// file resolve against it, so the JNI class name must match the Java class of the object
		/// that Handle refers to. Otherwise GetMethodID would search the wrong class.
		/// </summary>
		new internal static IntPtr class_ref {
			get {
				// Passing java_class_handle by ref lets FindClass store the found class reference
				// in the static field, which later reads return directly.
				return JNIEnv.FindClass ("com/jalvolio/streaming/StreamingAnalytics", ref java_class_handle);
			}
		}

		/// <summary>
		/// Reports this Java class to the base type. DestroyCppObject uses it as the target of its
		/// nonvirtual call when the runtime type differs from ThresholdType.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed type paired with ThresholdClass. DestroyCppObject compares GetType() against
		/// it to choose between a virtual and a nonvirtual Java call.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (StreamingAnalytics); }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer value states whether this wrapper
		/// takes over the passed reference, for example with TransferLocalRef, or leaves it with
		/// the caller, as DoNotTransfer does. No Java constructor runs on this path.
		/// </summary>
		protected StreamingAnalytics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Narrows the interface to the concrete StreamingConfiguration with an as cast and
		/// forwards to the private JNI constructor. An IStreamingConfiguration implementation that
		/// is not a StreamingConfiguration reaches that constructor as null.
		/// </summary>
		public StreamingAnalytics (jalvoLio.Streaming.IStreamingConfiguration streamingConfiguration) : this (streamingConfiguration as jalvoLio.Streaming.StreamingConfiguration)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/constructor[@name='StreamingAnalytics' and count(parameter)=1 and parameter[1][@type='com.jalvolio.streaming.StreamingConfiguration']]"
		[Register (".ctor", "(Lcom/jalvolio/streaming/StreamingConfiguration;)V", "")]
		unsafe StreamingAnalytics (jalvoLio.Streaming.StreamingConfiguration p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when this wrapper is already bound to a Java object, so a second Java
			// instance is never made for the same wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// One stack slot for the single constructor argument, matching the one-parameter
			// signature (Lcom/jalvolio/streaming/StreamingConfiguration;)V.
			JValue* __args = stackalloc JValue [1];
			// Stores the Java reference of p0 as the first and only argument for the Java
			// constructor.
			__args [0] = new JValue (p0);
			// When the runtime type is not exactly StreamingAnalytics, the object is created
			// through the runtime type and a signature string. The Java class registered for that
			// type is instantiated instead of class_ref.
			if (GetType () != typeof (StreamingAnalytics)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/jalvolio/streaming/StreamingConfiguration;)V", __args),
						JniHandleOwnership.TransferLocalRef);
				// FinishCreateInstance runs the Java constructor on the object allocated by
				// StartCreateInstance. Both steps must use the same signature and arguments, or
				// the constructor lookup fails.
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/jalvolio/streaming/StreamingConfiguration;)V", __args);
				return;
			}

			// The constructor ID is resolved against class_ref once and kept in the static field
			// for later instances. Concurrent first calls may both look it up, but they store the
			// same ID.
			if (id_ctor_Lcom_jalvolio_streaming_StreamingConfiguration_ == IntPtr.Zero)
				id_ctor_Lcom_jalvolio_streaming_StreamingConfiguration_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/jalvolio/streaming/StreamingConfiguration;)V");
			// The wrapper takes over the local reference returned by StartCreateInstance
			// (TransferLocalRef), so this constructor does not delete it.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_jalvolio_streaming_StreamingConfiguration_, __args),
					JniHandleOwnership.TransferLocalRef);
			// Runs the Java <init>(StreamingConfiguration) on the object just allocated. Until
			// this returns, the Java object exists but has not been constructed.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_jalvolio_streaming_StreamingConfiguration_, __args);
			// Keeps the managed configuration reachable until both JNI steps have finished. Only
			// its Java reference sits in __args, so without this the wrapper could be collected
			// during construction.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached JNI ID of the one-argument Java constructor, shared by every StreamingAnalytics
		/// instance. IntPtr.Zero means it has not been resolved yet.
		/// </summary>
		static IntPtr id_ctor_Lcom_jalvolio_streaming_StreamingConfiguration_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/constructor[@name='StreamingAnalytics' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public StreamingAnalytics () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// As in the configuration constructor, a wrapper that already has a Java object
			// returns without creating another one.
			if (Handle != IntPtr.Zero)
				return;

			// For a runtime type other than this class, the no-argument Java constructor of the
			// Java class registered for that type is used, looked up by the ()V signature string.
			if (GetType () != typeof (StreamingAnalytics)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				// Completes construction of the object allocated just above. It runs the Java
				// no-argument constructor with the same ()V signature.
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Resolves the ()V constructor ID against class_ref on the first call and reuses it
			// afterwards.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// Allocates the Java object and hands its local reference to this wrapper through
			// SetHandle. From here on Handle is non-zero.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor. No argument array is needed, and there is no
			// managed argument to keep alive.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Cached ID of the Java no-argument constructor. IntPtr.Zero means it has not been looked
		/// up yet.
		/// </summary>
		static IntPtr id_ctor;

		/// <summary>
		/// Casts the int from getCurrentState straight to State, without a range check. A C# enum
		/// cast accepts any int, so a value with no named State member passes through as an unnamed
		/// State value instead of throwing.
		/// </summary>
		public jalvoLio.Streaming.State CurrentState {
			get {
				return (jalvoLio.Streaming.State) CurrentStateNative;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getCurrentState' and count(parameter)=0]"
		int CurrentStateNative {
			[Register ("getCurrentState", "()I", "GetGetCurrentStateNativeHandler")]
			get {
				if (id_getCurrentState == IntPtr.Zero)
					id_getCurrentState = JNIEnv.GetMethodID (class_ref, "getCurrentState", "()I");
				// CallIntMethod returns the Java int unchanged. The conversion to the enum happens
				// in CurrentState.
				return JNIEnv.CallIntMethod (Handle, id_getCurrentState);
			}
		}

		/// <summary>
		/// Cached ID for getCurrentState, shared by all instances.
		/// </summary>
		static IntPtr id_getCurrentState;

		public global::System.Collections.Generic.IReadOnlyDictionary <string, long?>[] HeartbeatIntervals {
			get {
				// Calls getHeartbeatIntervals, then turns each Java map in the list into a
				// read-only dictionary whose -1 values become null. For example, a list holding
				// one map {"a": 30, "b": -1} yields one dictionary with a = 30 and b = null.
				// ToArray forces the conversion at once, so every read makes a new array from a
				// new JNI call.
				return global::System.Linq.Enumerable.ToArray (global::System.Linq.Enumerable.Select (HeartbeatIntervalsNative, dic => global::System.Collections.Generic.EnumerableExt.ToReadOnlyDictionary (global::System.Linq.Enumerable.Select (dic, (global::System.Collections.Generic.KeyValuePair<string, global::Java.Lang.Long> kvp) => { return new global::System.Collections.Generic.KeyValuePair<string, global::System.Nullable<long>>(kvp.Key, kvp.Value.LongValue() == -1L ? (long?) null : kvp.Value.LongValue()); }))));
			}
			set {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getHeartbeatIntervals' and count(parameter)=0]"
		unsafe global::System.Collections.Generic.IList<global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Long>> HeartbeatIntervalsNative {
			[Register ("getHeartbeatIntervals", "()Ljava/util/List;", "GetGetHeartbeatIntervalsNativeHandler")]
			get {
				// Resolves getHeartbeatIntervals()Ljava/util/List; once and caches the ID for
				// later reads.
				if (id_getHeartbeatIntervals == IntPtr.Zero)
					id_getHeartbeatIntervals = JNIEnv.GetMethodID (class_ref, "getHeartbeatIntervals", "()Ljava/util/List;");
				// JavaList.FromJniHandle takes over the returned local reference
				// (TransferLocalRef), so no DeleteLocalRef follows. The element type tells the
				// wrapper to treat each entry as a string-to-Long map.
				return global::Android.Runtime.JavaList<global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Long>>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getHeartbeatIntervals), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setHeartbeatIntervals", "(Ljava/util/ArrayList;)V", "GetSetHeartbeatIntervalsNative_Ljava_util_ArrayList_Handler")]
			set {
				// The setter has its own cached ID, because its Java name and signature,
				// setHeartbeatIntervals(Ljava/util/ArrayList;)V, differ from the getter's.
				if (id_setHeartbeatIntervals_Ljava_util_ArrayList_ == IntPtr.Zero)
					id_setHeartbeatIntervals_Ljava_util_ArrayList_ = JNIEnv.GetMethodID (class_ref, "setHeartbeatIntervals", "(Ljava/util/ArrayList;)V");
				// Converts value into a Java list local reference. It is created before the try
				// block and released in the finally block below.
				IntPtr native_value = global::Android.Runtime.JavaList<global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Long>>.ToLocalJniHandle (value);
				// The try/finally makes the local reference and the KeepAlive run even when the
				// Java setter throws.
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					// Passes the Java list as the single argument of setHeartbeatIntervals. The
					// call has no return value.
					JNIEnv.CallVoidMethod  (Handle, id_setHeartbeatIntervals_Ljava_util_ArrayList_, __args);
				} finally {
					// Frees the local reference made by ToLocalJniHandle. Local references are
					// limited per JNI frame, so leaving them would accumulate across calls.
					JNIEnv.DeleteLocalRef (native_value);
					// Keeps value reachable until after the Java call, since only its converted
					// reference was passed to Java.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached ID of the heartbeat getter.
		/// </summary>
		static IntPtr id_getHeartbeatIntervals;
		/// <summary>
		/// Cached ID of the heartbeat setter, kept apart because its signature differs from the
		/// getter's.
		/// </summary>
		static IntPtr id_setHeartbeatIntervals_Ljava_util_ArrayList_;

		/// <summary>
		/// Reads through the Java isThrottlingEnabled and writes through setThrottling. Because the
		/// two Java methods do not form a get/set pair, the setter goes to the separate
		/// SetThrottlingNative method at the end of the class rather than to a property setter.
		/// </summary>
		public bool ThrottlingEnabled {
			get {
				return IsThrottlingEnabledNative;
			}
			set {
				SetThrottlingNative (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='isThrottlingEnabled' and count(parameter)=0]"
		bool IsThrottlingEnabledNative {
			[Register ("isThrottlingEnabled", "()Z", "GetIsThrottlingEnabledNativeHandler")]
			get {
				// Looks up isThrottlingEnabled()Z on the first read and keeps the ID in a static
				// field.
				if (id_isThrottlingEnabled == IntPtr.Zero)
					id_isThrottlingEnabled = JNIEnv.GetMethodID (class_ref, "isThrottlingEnabled", "()Z");
				// Returns the Java boolean as is. Each read is a fresh JNI call, with no
				// managed-side caching.
				return JNIEnv.CallBooleanMethod (Handle, id_isThrottlingEnabled);
			}
		}

		/// <summary>
		/// Cached ID for isThrottlingEnabled.
		/// </summary>
		static IntPtr id_isThrottlingEnabled;

		/// <summary>
		/// Thin pass-through to the Java getKeepAliveInterval and setKeepAliveInterval. The long
		/// goes both ways unchanged, with no unit conversion or range check on this side.
		/// </summary>
		public long KeepAliveInterval {
			get {
				return KeepAliveIntervalNative;
			}
			set {
				KeepAliveIntervalNative = value;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getKeepAliveInterval' and count(parameter)=0]"
		unsafe long KeepAliveIntervalNative {
			[Register ("getKeepAliveInterval", "()J", "GetGetKeepAliveIntervalNativeHandler")]
			get {
				// Resolves getKeepAliveInterval()J once. The J in the signature is a Java long,
				// which matches the C# long returned here.
				if (id_getKeepAliveInterval == IntPtr.Zero)
					id_getKeepAliveInterval = JNIEnv.GetMethodID (class_ref, "getKeepAliveInterval", "()J");
				// CallLongMethod returns the Java long unchanged.
				return JNIEnv.CallLongMethod (Handle, id_getKeepAliveInterval);
			}
			[Register ("setKeepAliveInterval", "(J)V", "GetSetKeepAliveIntervalNative_JHandler")]
			set {
				// The setter has its own cached ID, for setKeepAliveInterval(J)V.
				if (id_setKeepAliveInterval_J == IntPtr.Zero)
					id_setKeepAliveInterval_J = JNIEnv.GetMethodID (class_ref, "setKeepAliveInterval", "(J)V");
				// One JValue holds the long, matching the single J parameter. A stack allocation
				// avoids a heap array on every set.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// A void call. Any exception Java raises surfaces through JNIEnv rather than as a
				// return code.
				JNIEnv.CallVoidMethod (Handle, id_setKeepAliveInterval_J, __args);
			}
		}

		/// <summary>
		/// Cached ID of getKeepAliveInterval.
		/// </summary>
		static IntPtr id_getKeepAliveInterval;
		/// <summary>
		/// Cached ID of setKeepAliveInterval.
		/// </summary>
		static IntPtr id_setKeepAliveInterval_J;

		/// <summary>
		/// Reads the whole label map from Java on each call and returns it through
		/// DictionaryExt.ToReadOnlyDictionary, so callers cannot change it through the returned
		/// interface.
		/// </summary>
		public global::System.Collections.Generic.IReadOnlyDictionary <string, string> GetLabels ()
		{
			return global::System.Collections.Generic.DictionaryExt.ToReadOnlyDictionary (LabelsNative);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getLabels' and count(parameter)=0]"
		unsafe global::System.Collections.Generic.IDictionary<string, string> LabelsNative {
			[Register ("getLabels", "()Ljava/util/Map;", "GetGetLabelsNativeHandler")]
			get {
				// Looks up getLabels()Ljava/util/Map; on first use.
				if (id_getLabels == IntPtr.Zero)
					id_getLabels = JNIEnv.GetMethodID (class_ref, "getLabels", "()Ljava/util/Map;");
				// JavaDictionary.FromJniHandle takes over the returned local reference, so this
				// getter does not delete it.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getLabels), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setLabels", "(Ljava/util/Map;)V", "GetSetLabelsNative_Ljava_util_Map_Handler")]
			set {
				// The label setter resolves setLabels(Ljava/util/Map;)V separately from the
				// getter. SetLabels further down reaches it.
				if (id_setLabels_Ljava_util_Map_ == IntPtr.Zero)
					id_setLabels_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setLabels", "(Ljava/util/Map;)V");
				// Builds a Java map local reference from value before the try block. The finally
				// block deletes it once setLabels has returned or thrown.
				IntPtr native_value = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					// Hands the Java map to setLabels as its only argument.
					JNIEnv.CallVoidMethod  (Handle, id_setLabels_Ljava_util_Map_, __args);
				} finally {
					// Deletes the converted map reference, so repeated label updates do not pile
					// up local references.
					JNIEnv.DeleteLocalRef (native_value);
					// Keeps the managed dictionary reachable until the Java call is done, since
					// Java received only its converted handle.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached ID of getLabels.
		/// </summary>
		static IntPtr id_getLabels;
		/// <summary>
		/// Cached ID of setLabels.
		/// </summary>
		static IntPtr id_setLabels_Ljava_util_Map_;

		/// <summary>
		/// Pass-through for the Java load-time offset. Values go to setLoadTimeOffset and come back
		/// from getLoadTimeOffset unchanged.
		/// </summary>
		public long LoadTimeOffset {
			get {
				return LoadTimeOffsetNative;
			}
			set {
				LoadTimeOffsetNative = value;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getLoadTimeOffset' and count(parameter)=0]"
		unsafe long LoadTimeOffsetNative {
			[Register ("getLoadTimeOffset", "()J", "GetGetLoadTimeOffsetNativeHandler")]
			get {
				// Resolves getLoadTimeOffset()J once and reuses it.
				if (id_getLoadTimeOffset == IntPtr.Zero)
					id_getLoadTimeOffset = JNIEnv.GetMethodID (class_ref, "getLoadTimeOffset", "()J");
				// Returns the Java long with no conversion.
				return JNIEnv.CallLongMethod (Handle, id_getLoadTimeOffset);
			}
			[Register ("setLoadTimeOffset", "(J)V", "GetSetLoadTimeOffsetNative_JHandler")]
			set {
				// Resolves setLoadTimeOffset(J)V once. The setter and the getter keep separate
				// IDs.
				if (id_setLoadTimeOffset_J == IntPtr.Zero)
					id_setLoadTimeOffset_J = JNIEnv.GetMethodID (class_ref, "setLoadTimeOffset", "(J)V");
				// A single stack slot for the long argument.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Invokes the Java setter on this object's Handle.
				JNIEnv.CallVoidMethod (Handle, id_setLoadTimeOffset_J, __args);
			}
		}

		/// <summary>
		/// Cached ID of the load-time-offset getter.
		/// </summary>
		static IntPtr id_getLoadTimeOffset;
		/// <summary>
		/// Cached ID of the load-time-offset setter.
		/// </summary>
		static IntPtr id_setLoadTimeOffset_J;

		/// <summary>
		/// Boolean pass-through to the Java isPauseOnBufferingEnabled and
		/// setPauseOnBufferingEnabled. This property and PauseOnBufferingInterval are separate
		/// values on the Java side.
		/// </summary>
		public bool PauseOnBufferingEnabled {
			get {
				return PauseOnBufferingEnabledNative;
			}
			set {
				PauseOnBufferingEnabledNative = value;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='isPauseOnBufferingEnabled' and count(parameter)=0]"
		unsafe bool PauseOnBufferingEnabledNative {
			[Register ("isPauseOnBufferingEnabled", "()Z", "GetIsPauseOnBufferingEnabledNativeHandler")]
			get {
				// Looks up isPauseOnBufferingEnabled()Z on the first read.
				if (id_isPauseOnBufferingEnabled == IntPtr.Zero)
					id_isPauseOnBufferingEnabled = JNIEnv.GetMethodID (class_ref, "isPauseOnBufferingEnabled", "()Z");
				// Returns the Java boolean from a fresh JNI call.
				return JNIEnv.CallBooleanMethod (Handle, id_isPauseOnBufferingEnabled);
			}
			[Register ("setPauseOnBufferingEnabled", "(Z)V", "GetSetPauseOnBufferingEnabledNative_ZHandler")]
			set {
				// Resolves setPauseOnBufferingEnabled(Z)V once. Z is the Java boolean type that
				// JValue(bool) fills.
				if (id_setPauseOnBufferingEnabled_Z == IntPtr.Zero)
					id_setPauseOnBufferingEnabled_Z = JNIEnv.GetMethodID (class_ref, "setPauseOnBufferingEnabled", "(Z)V");
				// One slot for the boolean argument.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Writes the flag to the Java object. There is no return value to check.
				JNIEnv.CallVoidMethod (Handle, id_setPauseOnBufferingEnabled_Z, __args);
			}
		}

		/// <summary>
		/// Cached ID of the pause-on-buffering getter.
		/// </summary>
		static IntPtr id_isPauseOnBufferingEnabled;
		/// <summary>
		/// Cached ID of the pause-on-buffering setter.
		/// </summary>
		static IntPtr id_setPauseOnBufferingEnabled_Z;

		/// <summary>
		/// Long pass-through to the Java getPauseOnBufferingInterval and
		/// setPauseOnBufferingInterval. The value is neither checked nor converted on this side.
		/// </summary>
		public long PauseOnBufferingInterval {
			get {
				return PauseOnBufferingIntervalNative;
			}
			set {
				PauseOnBufferingIntervalNative = value;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getPauseOnBufferingInterval' and count(parameter)=0]"
		unsafe long PauseOnBufferingIntervalNative {
			[Register ("getPauseOnBufferingInterval", "()J", "GetGetPauseOnBufferingIntervalNativeHandler")]
			get {
				// Resolves getPauseOnBufferingInterval()J on the first read.
				if (id_getPauseOnBufferingInterval == IntPtr.Zero)
					id_getPauseOnBufferingInterval = JNIEnv.GetMethodID (class_ref, "getPauseOnBufferingInterval", "()J");
				// Returns the Java long unchanged.
				return JNIEnv.CallLongMethod (Handle, id_getPauseOnBufferingInterval);
			}
			[Register ("setPauseOnBufferingInterval", "(J)V", "GetSetPauseOnBufferingIntervalNative_JHandler")]
			set {
				// Resolves setPauseOnBufferingInterval(J)V on the first write.
				if (id_setPauseOnBufferingInterval_J == IntPtr.Zero)
					id_setPauseOnBufferingInterval_J = JNIEnv.GetMethodID (class_ref, "setPauseOnBufferingInterval", "(J)V");
				// One stack slot for the long.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Calls the Java setter on Handle.
				JNIEnv.CallVoidMethod (Handle, id_setPauseOnBufferingInterval_J, __args);
			}
		}

		/// <summary>
		/// Cached ID of the pause-interval getter.
		/// </summary>
		static IntPtr id_getPauseOnBufferingInterval;
		/// <summary>
		/// Cached ID of the pause-interval setter.
		/// </summary>
		static IntPtr id_setPauseOnBufferingInterval_J;

		/// <summary>
		/// Long pass-through to getPlaybackIntervalMergeTolerance and
		/// setPlaybackIntervalMergeTolerance. Whatever the value means is defined by the Java side.
		/// </summary>
		public long PlaybackIntervalMergeTolerance {
			get {
				return PlaybackIntervalMergeToleranceNative;
			}
			set {
				PlaybackIntervalMergeToleranceNative = value;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getPlaybackIntervalMergeTolerance' and count(parameter)=0]"
		unsafe long PlaybackIntervalMergeToleranceNative {
			[Register ("getPlaybackIntervalMergeTolerance", "()J", "GetGetPlaybackIntervalMergeToleranceNativeHandler")]
			get {
				// Resolves the getter ID once, with signature ()J.
				if (id_getPlaybackIntervalMergeTolerance == IntPtr.Zero)
					id_getPlaybackIntervalMergeTolerance = JNIEnv.GetMethodID (class_ref, "getPlaybackIntervalMergeTolerance", "()J");
				// Returns the Java long unchanged.
				return JNIEnv.CallLongMethod (Handle, id_getPlaybackIntervalMergeTolerance);
			}
			[Register ("setPlaybackIntervalMergeTolerance", "(J)V", "GetSetPlaybackIntervalMergeToleranceNative_JHandler")]
			set {
				// Resolves setPlaybackIntervalMergeTolerance(J)V once.
				if (id_setPlaybackIntervalMergeTolerance_J == IntPtr.Zero)
					id_setPlaybackIntervalMergeTolerance_J = JNIEnv.GetMethodID (class_ref, "setPlaybackIntervalMergeTolerance", "(J)V");
				// One JValue carries the long.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Writes the tolerance to the Java object.
				JNIEnv.CallVoidMethod (Handle, id_setPlaybackIntervalMergeTolerance_J, __args);
			}
		}

		/// <summary>
		/// Cached ID of the merge-tolerance getter.
		/// </summary>
		static IntPtr id_getPlaybackIntervalMergeTolerance;
		/// <summary>
		/// Cached ID of the merge-tolerance setter.
		/// </summary>
		static IntPtr id_setPlaybackIntervalMergeTolerance_J;

		/// <summary>
		/// Read-only view of the Java playback session, typed as the IPlaybackSession interface.
		/// Each read asks Java again.
		/// </summary>
		public jalvoLio.Streaming.IPlaybackSession PlaybackSession {
			get {
				return PlaybackSessionNative;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getPlaybackSession' and count(parameter)=0]"
		jalvoLio.Streaming.PlaybackSession PlaybackSessionNative {
			[Register ("getPlaybackSession", "()Lcom/jalvolio/streaming/PlaybackSession;", "GetGetPlaybackSessionNativeHandler")]
			get {
				// Resolves getPlaybackSession()Lcom/jalvolio/streaming/PlaybackSession; on first
				// use.
				if (id_getPlaybackSession == IntPtr.Zero)
					id_getPlaybackSession = JNIEnv.GetMethodID (class_ref, "getPlaybackSession", "()Lcom/jalvolio/streaming/PlaybackSession;");
				// GetObject maps the returned Java reference to its managed PlaybackSession
				// wrapper and takes over the local reference (TransferLocalRef).
				return global::Java.Lang.Object.GetObject<jalvoLio.Streaming.PlaybackSession> (JNIEnv.CallObjectMethod (Handle, id_getPlaybackSession), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID of getPlaybackSession.
		/// </summary>
		static IntPtr id_getPlaybackSession;

		/// <summary>
		/// Long pass-through to the Java getThrottlingDelay and setThrottlingDelay. Unlike
		/// ThrottlingEnabled, the setter here has a matching Java name, so it uses a property
		/// setter.
		/// </summary>
		public long ThrottlingDelay {
			get {
				return ThrottlingDelayNative;
			}
			set {
				ThrottlingDelayNative = value;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getThrottlingDelay' and count(parameter)=0]"
		unsafe long ThrottlingDelayNative {
			[Register ("getThrottlingDelay", "()J", "GetGetThrottlingDelayNativeHandler")]
			get {
				// Resolves getThrottlingDelay()J once.
				if (id_getThrottlingDelay == IntPtr.Zero)
					id_getThrottlingDelay = JNIEnv.GetMethodID (class_ref, "getThrottlingDelay", "()J");
				// Returns the Java long unchanged.
				return JNIEnv.CallLongMethod (Handle, id_getThrottlingDelay);
			}
			[Register ("setThrottlingDelay", "(J)V", "GetSetThrottlingDelayNative_JHandler")]
			set {
				// Resolves setThrottlingDelay(J)V once.
				if (id_setThrottlingDelay_J == IntPtr.Zero)
					id_setThrottlingDelay_J = JNIEnv.GetMethodID (class_ref, "setThrottlingDelay", "(J)V");
				// One slot for the long delay.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Writes the delay to the Java object.
				JNIEnv.CallVoidMethod (Handle, id_setThrottlingDelay_J, __args);
			}
		}

		/// <summary>
		/// Cached ID of the throttling-delay getter.
		/// </summary>
		static IntPtr id_getThrottlingDelay;
		/// <summary>
		/// Cached ID of the throttling-delay setter.
		/// </summary>
		static IntPtr id_setThrottlingDelay_J;

		/// <summary>
		/// Connects C# handlers to Java listeners. Each subscribed handler is tied to one
		/// StreamingListenerAdapter, and that adapter is what Java holds as its listener.
		/// </summary>
		public event EventHandler<StateChangedEventArgs> StateChanged {
			add {
				// Looks for an adapter already tied to this handler. If one exists, nothing is
				// registered, so subscribing the same handler again adds no second Java listener.
				StreamingListenerAdapter adapter = StreamingListenerAdapter.GetFromHandler (value);
				if ((object) adapter == null) {
					// Otherwise a new adapter is built for this instance and handler and then
					// registered with Java through addListener.
					adapter = StreamingListenerAdapter.CreateFromHandler (this, value);
					AddListenerNative (adapter);
				}
			}
			remove {
				// Finds the adapter tied to the handler being removed. A handler with no adapter
				// is ignored, so removing it twice, or removing one that was never added, does
				// nothing.
				StreamingListenerAdapter adapter = StreamingListenerAdapter.GetFromHandler (value);
				if ((object) adapter != null) {
					// Drops the handler's association with its adapter before the Java listener is
					// removed, so a later GetFromHandler for this handler no longer finds it.
					StreamingListenerAdapter.RemoveHandler (value);
					// Unregisters the same adapter object that was passed to addListener, so Java
					// can match it to the listener it holds.
					RemoveListenerNative (adapter);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.jalvolio.streaming.StreamingListener']]"
		[Register ("addListener", "(Lcom/jalvolio/streaming/StreamingListener;)V", "")]
		internal unsafe void AddListenerNative (jalvoLio.Streaming.IStreamingListener p0)
		{
			// Resolves addListener(Lcom/jalvolio/streaming/StreamingListener;)V once.
			if (id_addListener_Lcom_jalvolio_streaming_StreamingListener_ == IntPtr.Zero)
				id_addListener_Lcom_jalvolio_streaming_StreamingListener_ = JNIEnv.GetMethodID (class_ref, "addListener", "(Lcom/jalvolio/streaming/StreamingListener;)V");
			JValue* __args = stackalloc JValue [1];
			// Passes the listener's Java reference as the only argument.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_addListener_Lcom_jalvolio_streaming_StreamingListener_, __args);
			// Keeps the listener reachable until Java has received it.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached ID of addListener.
		/// </summary>
		static IntPtr id_addListener_Lcom_jalvolio_streaming_StreamingListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='containsLabel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("containsLabel", "(Ljava/lang/String;)Z", "")]
		unsafe bool ContainsLabelNative (string p0)
		{
			// Resolves containsLabel(Ljava/lang/String;)Z once.
			if (id_containsLabel_Ljava_lang_String_ == IntPtr.Zero)
				id_containsLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "containsLabel", "(Ljava/lang/String;)Z");
			// NewString creates a new Java string local reference from the managed name. The
			// finally block frees it whether or not containsLabel throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Returns the Java answer directly from inside the try. The finally block still
				// runs before the method returns.
				return JNIEnv.CallBooleanMethod (Handle, id_containsLabel_Ljava_lang_String_, __args);
			} finally {
				// Frees the Java string made for the label name.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of containsLabel.
		/// </summary>
		static IntPtr id_containsLabel_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='containsLabel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		public bool ContainsLabel (string labelName)
		{
			// Forwards to the native call. The label name is passed as given, so any normalisation
			// is up to Java.
			return ContainsLabelNative (labelName);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='createPlaybackSession' and count(parameter)=0]"
		[Register ("createPlaybackSession", "()V", "")]
		void CreatePlaybackSessionNative ()
		{
			// Resolves the no-argument createPlaybackSession()V once.
			if (id_createPlaybackSession == IntPtr.Zero)
				id_createPlaybackSession = JNIEnv.GetMethodID (class_ref, "createPlaybackSession", "()V");
			// A void call with no arguments on this object's Handle.
			JNIEnv.CallVoidMethod (Handle, id_createPlaybackSession);
		}

		/// <summary>
		/// Cached ID of the no-argument createPlaybackSession.
		/// </summary>
		static IntPtr id_createPlaybackSession;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='createPlaybackSession' and count(parameter)=0]"
		public void CreatePlaybackSession ()
		{
			// Forwards the no-label form of session creation to Java.
			CreatePlaybackSessionNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='createPlaybackSession' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("createPlaybackSession", "(Ljava/util/Map;)V", "")]
		unsafe void CreatePlaybackSessionNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves the map overload createPlaybackSession(Ljava/util/Map;)V. It needs its own
			// cached ID because JNI IDs are per signature.
			if (id_createPlaybackSession_Ljava_util_Map_ == IntPtr.Zero)
				id_createPlaybackSession_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "createPlaybackSession", "(Ljava/util/Map;)V");
			// Turns the label dictionary into a Java map local reference, released in the finally
			// block.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Passes the map as the single argument.
				JNIEnv.CallVoidMethod (Handle, id_createPlaybackSession_Ljava_util_Map_, __args);
			} finally {
				// Frees the Java map reference once Java has returned or thrown.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the managed label dictionary reachable until after the call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the map overload of createPlaybackSession.
		/// </summary>
		static IntPtr id_createPlaybackSession_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='createPlaybackSession' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public void CreatePlaybackSession (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Converts the read-only labels with ReadOnlyDictionaryExt.ToDictionary, because the
			// native overload takes IDictionary rather than IReadOnlyDictionary.
			CreatePlaybackSessionNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		/// <summary>
		/// Holds the delegate handed to Java for destroyCppObject callbacks. Keeping it in a static
		/// field keeps the delegate alive for as long as Java can call it.
		/// </summary>
		static global::System.Delegate cb_destroyCppObject;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute of DestroyCppObject. It builds the wrapping
		/// delegate on the first request and returns the same delegate afterwards.
		/// </summary>
		static global::System.Delegate GetDestroyCppObjectHandler ()
		{
			if (cb_destroyCppObject == null)
				cb_destroyCppObject = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DestroyCppObject);
			return cb_destroyCppObject;
		}

		/// <summary>
		/// Entry point Java calls with its JNI environment and the object reference. It finds the
		/// managed wrapper for native__this and runs its DestroyCppObject.
		/// </summary>
		static void n_DestroyCppObject (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves native__this with the caller. The callback only borrows the
			// reference for the lookup and must not delete it.
			global::Java.Lang.Object.GetObject<jalvoLio.Streaming.StreamingAnalytics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DestroyCppObject ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='destroyCppObject' and count(parameter)=0]"
		[Register ("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
		protected override void DestroyCppObject () {
			// Resolves destroyCppObject()V against class_ref once. The nonvirtual branch below
			// resolves it against ThresholdClass on each call.
			if (id_destroyCppObject == IntPtr.Zero)
				id_destroyCppObject = JNIEnv.GetMethodID (class_ref, "destroyCppObject", "()V");
			// When the runtime type is this class, a normal virtual call reaches the Java
			// destroyCppObject. Otherwise a nonvirtual call runs this Java class's implementation
			// directly, which stops the call from dispatching back into a managed override and
			// looping between Java and C#.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_destroyCppObject);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "destroyCppObject", "()V"));
		}

		/// <summary>
		/// Cached ID of destroyCppObject for the virtual-call branch.
		/// </summary>
		static IntPtr id_destroyCppObject;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getLabel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getLabel", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		unsafe string GetLabelNative (string p0)
		{
			// Resolves getLabel(Ljava/lang/String;)Ljava/lang/String; once.
			if (id_getLabel_Ljava_lang_String_ == IntPtr.Zero)
				id_getLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getLabel", "(Ljava/lang/String;)Ljava/lang/String;");
			// Creates a Java string for the label name. It is freed in the finally block after the
			// call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// GetString turns the returned Java string into a managed string and releases the
				// returned local reference (TransferLocalRef).
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getLabel_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the argument string. The result reference was already handled by
				// GetString.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of getLabel.
		/// </summary>
		static IntPtr id_getLabel_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='getLabel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		public string GetLabel (string labelName)
		{
			// Forwards the label name to Java and returns the managed string from GetLabelNative.
			return GetLabelNative (labelName);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStart' and count(parameter)=0]"
		[Register ("notifyBufferStart", "()Z", "")]
		bool NotifyBufferStartNative ()
		{
			// Resolves the no-argument notifyBufferStart()Z. It is one of four overloads, each
			// with its own cached ID.
			if (id_notifyBufferStart == IntPtr.Zero)
				id_notifyBufferStart = JNIEnv.GetMethodID (class_ref, "notifyBufferStart", "()Z");
			// Returns the Java boolean unchanged. This layer gives no meaning to true or false.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyBufferStart);
		}

		/// <summary>
		/// Cached ID of notifyBufferStart with no arguments.
		/// </summary>
		static IntPtr id_notifyBufferStart;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStart' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyBufferStart", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyBufferStartNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyBufferStart(Ljava/util/Map;)Z, the labels-only overload.
			if (id_notifyBufferStart_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyBufferStart_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyBufferStart", "(Ljava/util/Map;)Z");
			// Turns the labels into a Java map local reference. It is created before the try block
			// and freed in the finally block.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Holds the result in a local and returns it. The finally block then frees the map
				// reference before control leaves the method.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyBufferStart_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Deletes the converted map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the managed labels reachable until after the Java call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyBufferStart.
		/// </summary>
		static IntPtr id_notifyBufferStart_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStart' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyBufferStart", "(J)Z", "")]
		unsafe bool NotifyBufferStartNative (long p0)
		{
			// Resolves notifyBufferStart(J)Z, the position-only overload.
			if (id_notifyBufferStart_J == IntPtr.Zero)
				id_notifyBufferStart_J = JNIEnv.GetMethodID (class_ref, "notifyBufferStart", "(J)Z");
			// One slot for the long position. No local references are made, so no try/finally is
			// needed.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result directly.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyBufferStart_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyBufferStart.
		/// </summary>
		static IntPtr id_notifyBufferStart_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStart' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyBufferStart", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyBufferStartNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyBufferStart(JLjava/util/Map;)Z, the position-and-labels overload.
			if (id_notifyBufferStart_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyBufferStart_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyBufferStart", "(JLjava/util/Map;)Z");
			// Only the map needs a local reference. The long is passed by value.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Two slots in signature order: the long position first, then the map. Swapping
				// them would not match (JLjava/util/Map;)Z.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Invokes the Java method with both arguments and keeps the result for the return
				// after the finally block.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyBufferStart_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference made above.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the label dictionary reachable through the call.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyBufferStart.
		/// </summary>
		static IntPtr id_notifyBufferStart_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStop' and count(parameter)=0]"
		[Register ("notifyBufferStop", "()Z", "")]
		bool NotifyBufferStopNative ()
		{
			// Resolves notifyBufferStop()Z, the no-argument form of buffer stop.
			if (id_notifyBufferStop == IntPtr.Zero)
				id_notifyBufferStop = JNIEnv.GetMethodID (class_ref, "notifyBufferStop", "()Z");
			// Returns Java's boolean unchanged.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyBufferStop);
		}

		/// <summary>
		/// Cached ID of notifyBufferStop with no arguments.
		/// </summary>
		static IntPtr id_notifyBufferStop;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStop' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyBufferStop", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyBufferStopNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyBufferStop(Ljava/util/Map;)Z.
			if (id_notifyBufferStop_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyBufferStop_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyBufferStop", "(Ljava/util/Map;)Z");
			// Builds the Java map for the labels. It is released in the finally block.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes buffer stop with the labels as its only argument.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyBufferStop_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Deletes the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels alive until Java has returned.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyBufferStop.
		/// </summary>
		static IntPtr id_notifyBufferStop_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStop' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyBufferStop", "(J)Z", "")]
		unsafe bool NotifyBufferStopNative (long p0)
		{
			// Resolves notifyBufferStop(J)Z, which takes only the position.
			if (id_notifyBufferStop_J == IntPtr.Zero)
				id_notifyBufferStop_J = JNIEnv.GetMethodID (class_ref, "notifyBufferStop", "(J)Z");
			// One JValue for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyBufferStop_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyBufferStop.
		/// </summary>
		static IntPtr id_notifyBufferStop_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStop' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyBufferStop", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyBufferStopNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyBufferStop(JLjava/util/Map;)Z.
			if (id_notifyBufferStop_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyBufferStop_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyBufferStop", "(JLjava/util/Map;)Z");
			// Converts the labels. The position needs no conversion.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Slot 0 holds the long and slot 1 the map, following the signature order.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with position and labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyBufferStop_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels reachable until the call ends.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyBufferStop.
		/// </summary>
		static IntPtr id_notifyBufferStop_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCallToAction' and count(parameter)=0]"
		[Register ("notifyCallToAction", "()Z", "")]
		bool NotifyCallToActionNative ()
		{
			// Resolves notifyCallToAction()Z, the no-argument form.
			if (id_notifyCallToAction == IntPtr.Zero)
				id_notifyCallToAction = JNIEnv.GetMethodID (class_ref, "notifyCallToAction", "()Z");
			// Returns Java's boolean as is.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyCallToAction);
		}

		/// <summary>
		/// Cached ID of notifyCallToAction with no arguments.
		/// </summary>
		static IntPtr id_notifyCallToAction;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCallToAction' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyCallToAction", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyCallToActionNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyCallToAction(Ljava/util/Map;)Z.
			if (id_notifyCallToAction_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyCallToAction_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyCallToAction", "(Ljava/util/Map;)Z");
			// Creates the Java map local reference for the labels.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes the call-to-action notification with labels only.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyCallToAction_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Releases the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the label dictionary alive until Java returns.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyCallToAction.
		/// </summary>
		static IntPtr id_notifyCallToAction_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCallToAction' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyCallToAction", "(J)Z", "")]
		unsafe bool NotifyCallToActionNative (long p0)
		{
			// Resolves notifyCallToAction(J)Z.
			if (id_notifyCallToAction_J == IntPtr.Zero)
				id_notifyCallToAction_J = JNIEnv.GetMethodID (class_ref, "notifyCallToAction", "(J)Z");
			// One slot for the position argument.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result directly.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyCallToAction_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyCallToAction.
		/// </summary>
		static IntPtr id_notifyCallToAction_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCallToAction' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyCallToAction", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyCallToActionNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyCallToAction(JLjava/util/Map;)Z.
			if (id_notifyCallToAction_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyCallToAction_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyCallToAction", "(JLjava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Long first, then map, in the order the JNI signature declares.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyCallToAction_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Releases the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels reachable through the call.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyCallToAction.
		/// </summary>
		static IntPtr id_notifyCallToAction_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeAudioTrack' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("notifyChangeAudioTrack", "(Ljava/lang/String;)Z", "")]
		unsafe bool NotifyChangeAudioTrackNative (string p0)
		{
			// Resolves notifyChangeAudioTrack(Ljava/lang/String;)Z. The change notifications take
			// the new value first, and position and labels are optional extras.
			if (id_notifyChangeAudioTrack_Ljava_lang_String_ == IntPtr.Zero)
				id_notifyChangeAudioTrack_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "notifyChangeAudioTrack", "(Ljava/lang/String;)Z");
			// Makes a Java string from the new audio-track value. The finally block frees it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Returns Java's result from inside the try. The string reference is still freed
				// afterwards.
				return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeAudioTrack_Ljava_lang_String_, __args);
			} finally {
				// Frees the Java string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of the one-argument notifyChangeAudioTrack.
		/// </summary>
		static IntPtr id_notifyChangeAudioTrack_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeAudioTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeAudioTrack", "(Ljava/lang/String;Ljava/util/Map;)Z", "")]
		unsafe bool NotifyChangeAudioTrackNative (string p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyChangeAudioTrack(Ljava/lang/String;Ljava/util/Map;)Z.
			if (id_notifyChangeAudioTrack_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyChangeAudioTrack_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeAudioTrack", "(Ljava/lang/String;Ljava/util/Map;)Z");
			// Two local references are created before the try block, the track string and then the
			// label map. Both are freed in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Slot 0 is the string and slot 1 the map, matching the signature.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// Invokes the audio-track change with name and labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeAudioTrack_Ljava_lang_String_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the string reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Only the dictionary is kept alive. The string's characters were already placed
				// in the Java string by NewString.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the string-and-labels overload of notifyChangeAudioTrack.
		/// </summary>
		static IntPtr id_notifyChangeAudioTrack_Ljava_lang_String_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeAudioTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("notifyChangeAudioTrack", "(Ljava/lang/String;J)Z", "")]
		unsafe bool NotifyChangeAudioTrackNative (string p0, long p1)
		{
			// Resolves notifyChangeAudioTrack(Ljava/lang/String;J)Z.
			if (id_notifyChangeAudioTrack_Ljava_lang_String_J == IntPtr.Zero)
				id_notifyChangeAudioTrack_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "notifyChangeAudioTrack", "(Ljava/lang/String;J)Z");
			// The track name needs a Java string. The long is passed by value.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// String first, then long, as in (Ljava/lang/String;J)Z.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// Returns the Java result directly.
				return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeAudioTrack_Ljava_lang_String_J, __args);
			} finally {
				// Frees the Java string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of the string-and-position overload of notifyChangeAudioTrack.
		/// </summary>
		static IntPtr id_notifyChangeAudioTrack_Ljava_lang_String_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeAudioTrack' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeAudioTrack", "(Ljava/lang/String;JLjava/util/Map;)Z", "")]
		unsafe bool NotifyChangeAudioTrackNative (string p0, long p1, global::System.Collections.Generic.IDictionary<string, string> p2)
		{
			// Resolves the three-argument
			// notifyChangeAudioTrack(Ljava/lang/String;JLjava/util/Map;)Z.
			if (id_notifyChangeAudioTrack_Ljava_lang_String_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyChangeAudioTrack_Ljava_lang_String_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeAudioTrack", "(Ljava/lang/String;JLjava/util/Map;)Z");
			// Creates the string reference first and the map reference second. The finally block
			// deletes both.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p2);
			try {
				// Three slots in signature order: track name, position, labels.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				// Calls Java with all three arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeAudioTrack_Ljava_lang_String_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the track-name string.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the label map.
				JNIEnv.DeleteLocalRef (native_p2);
				// Keeps the labels reachable through the call.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached ID of the full notifyChangeAudioTrack overload.
		/// </summary>
		static IntPtr id_notifyChangeAudioTrack_Ljava_lang_String_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeBitrate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("notifyChangeBitrate", "(I)Z", "")]
		unsafe bool NotifyChangeBitrateNative (int p0)
		{
			// Resolves notifyChangeBitrate(I)Z. The bitrate is a Java int, not a long.
			if (id_notifyChangeBitrate_I == IntPtr.Zero)
				id_notifyChangeBitrate_I = JNIEnv.GetMethodID (class_ref, "notifyChangeBitrate", "(I)Z");
			// One slot holding the int bitrate.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeBitrate_I, __args);
		}

		/// <summary>
		/// Cached ID of the one-argument notifyChangeBitrate.
		/// </summary>
		static IntPtr id_notifyChangeBitrate_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeBitrate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeBitrate", "(ILjava/util/Map;)Z", "")]
		unsafe bool NotifyChangeBitrateNative (int p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyChangeBitrate(ILjava/util/Map;)Z.
			if (id_notifyChangeBitrate_ILjava_util_Map_ == IntPtr.Zero)
				id_notifyChangeBitrate_ILjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeBitrate", "(ILjava/util/Map;)Z");
			// Converts the labels. The int needs no conversion.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Int first, then map, matching (ILjava/util/Map;)Z.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Invokes the bitrate change with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeBitrate_ILjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive until Java returns.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the int-and-labels overload of notifyChangeBitrate.
		/// </summary>
		static IntPtr id_notifyChangeBitrate_ILjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeBitrate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		[Register ("notifyChangeBitrate", "(IJ)Z", "")]
		unsafe bool NotifyChangeBitrateNative (int p0, long p1)
		{
			// Resolves notifyChangeBitrate(IJ)Z: bitrate as int, position as long.
			if (id_notifyChangeBitrate_IJ == IntPtr.Zero)
				id_notifyChangeBitrate_IJ = JNIEnv.GetMethodID (class_ref, "notifyChangeBitrate", "(IJ)Z");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeBitrate_IJ, __args);
		}

		/// <summary>
		/// Cached ID of the int-and-position overload of notifyChangeBitrate.
		/// </summary>
		static IntPtr id_notifyChangeBitrate_IJ;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeBitrate' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeBitrate", "(IJLjava/util/Map;)Z", "")]
		unsafe bool NotifyChangeBitrateNative (int p0, long p1, global::System.Collections.Generic.IDictionary<string, string> p2)
		{
			// Resolves notifyChangeBitrate(IJLjava/util/Map;)Z.
			if (id_notifyChangeBitrate_IJLjava_util_Map_ == IntPtr.Zero)
				id_notifyChangeBitrate_IJLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeBitrate", "(IJLjava/util/Map;)Z");
			// Only the label map needs a local reference.
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p2);
			try {
				// Order: bitrate, position, labels.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				// Calls Java with all three values.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeBitrate_IJLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p2);
				// Keeps the labels reachable through the call.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached ID of the full notifyChangeBitrate overload.
		/// </summary>
		static IntPtr id_notifyChangeBitrate_IJLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeCDN' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("notifyChangeCDN", "(Ljava/lang/String;)Z", "")]
		unsafe bool NotifyChangeCdnNative (string p0)
		{
			// Resolves the Java notifyChangeCDN(Ljava/lang/String;)Z. The managed name uses Cdn,
			// but the JNI name must keep the Java spelling for the lookup to succeed.
			if (id_notifyChangeCDN_Ljava_lang_String_ == IntPtr.Zero)
				id_notifyChangeCDN_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "notifyChangeCDN", "(Ljava/lang/String;)Z");
			// Creates a Java string for the new CDN name. It is freed in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Returns the Java result.
				return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeCDN_Ljava_lang_String_, __args);
			} finally {
				// Frees the Java string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of the one-argument notifyChangeCDN.
		/// </summary>
		static IntPtr id_notifyChangeCDN_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeCDN' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeCDN", "(Ljava/lang/String;Ljava/util/Map;)Z", "")]
		unsafe bool NotifyChangeCdnNative (string p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyChangeCDN(Ljava/lang/String;Ljava/util/Map;)Z.
			if (id_notifyChangeCDN_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyChangeCDN_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeCDN", "(Ljava/lang/String;Ljava/util/Map;)Z");
			// Creates the CDN string and then the label map. Both are released in the finally
			// block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// String in slot 0 and map in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with the CDN name and labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeCDN_Ljava_lang_String_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the string reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Only the dictionary needs KeepAlive, since the string was passed as a separate
				// Java string.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the string-and-labels overload of notifyChangeCDN.
		/// </summary>
		static IntPtr id_notifyChangeCDN_Ljava_lang_String_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeCDN' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("notifyChangeCDN", "(Ljava/lang/String;J)Z", "")]
		unsafe bool NotifyChangeCdnNative (string p0, long p1)
		{
			// Resolves notifyChangeCDN(Ljava/lang/String;J)Z.
			if (id_notifyChangeCDN_Ljava_lang_String_J == IntPtr.Zero)
				id_notifyChangeCDN_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "notifyChangeCDN", "(Ljava/lang/String;J)Z");
			// Only the CDN name needs a local reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Name first, position second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// Returns the Java result.
				return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeCDN_Ljava_lang_String_J, __args);
			} finally {
				// Frees the Java string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of the string-and-position overload of notifyChangeCDN.
		/// </summary>
		static IntPtr id_notifyChangeCDN_Ljava_lang_String_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeCDN' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeCDN", "(Ljava/lang/String;JLjava/util/Map;)Z", "")]
		unsafe bool NotifyChangeCdnNative (string p0, long p1, global::System.Collections.Generic.IDictionary<string, string> p2)
		{
			// Resolves notifyChangeCDN(Ljava/lang/String;JLjava/util/Map;)Z.
			if (id_notifyChangeCDN_Ljava_lang_String_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyChangeCDN_Ljava_lang_String_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeCDN", "(Ljava/lang/String;JLjava/util/Map;)Z");
			// Two local references, the name and the labels, freed together in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p2);
			try {
				// Slots in signature order: name, position, labels.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				// Calls Java with all three arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeCDN_Ljava_lang_String_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the name string.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the label map.
				JNIEnv.DeleteLocalRef (native_p2);
				// Keeps the labels alive until the call is done.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached ID of the full notifyChangeCDN overload.
		/// </summary>
		static IntPtr id_notifyChangeCDN_Ljava_lang_String_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangePlaybackRate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("notifyChangePlaybackRate", "(I)Z", "")]
		unsafe bool NotifyChangePlaybackRateNative (int p0)
		{
			// Resolves notifyChangePlaybackRate(I)Z. The rate is passed as an int.
			if (id_notifyChangePlaybackRate_I == IntPtr.Zero)
				id_notifyChangePlaybackRate_I = JNIEnv.GetMethodID (class_ref, "notifyChangePlaybackRate", "(I)Z");
			// One int slot.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyChangePlaybackRate_I, __args);
		}

		/// <summary>
		/// Cached ID of the one-argument notifyChangePlaybackRate.
		/// </summary>
		static IntPtr id_notifyChangePlaybackRate_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangePlaybackRate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangePlaybackRate", "(ILjava/util/Map;)Z", "")]
		unsafe bool NotifyChangePlaybackRateNative (int p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyChangePlaybackRate(ILjava/util/Map;)Z.
			if (id_notifyChangePlaybackRate_ILjava_util_Map_ == IntPtr.Zero)
				id_notifyChangePlaybackRate_ILjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangePlaybackRate", "(ILjava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Rate first, then map.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Invokes the rate change with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangePlaybackRate_ILjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels reachable.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the int-and-labels overload of notifyChangePlaybackRate.
		/// </summary>
		static IntPtr id_notifyChangePlaybackRate_ILjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangePlaybackRate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		[Register ("notifyChangePlaybackRate", "(IJ)Z", "")]
		unsafe bool NotifyChangePlaybackRateNative (int p0, long p1)
		{
			// Resolves notifyChangePlaybackRate(IJ)Z.
			if (id_notifyChangePlaybackRate_IJ == IntPtr.Zero)
				id_notifyChangePlaybackRate_IJ = JNIEnv.GetMethodID (class_ref, "notifyChangePlaybackRate", "(IJ)Z");
			// Int rate in slot 0 and long position in slot 1.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyChangePlaybackRate_IJ, __args);
		}

		/// <summary>
		/// Cached ID of the int-and-position overload of notifyChangePlaybackRate.
		/// </summary>
		static IntPtr id_notifyChangePlaybackRate_IJ;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangePlaybackRate' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangePlaybackRate", "(IJLjava/util/Map;)Z", "")]
		unsafe bool NotifyChangePlaybackRateNative (int p0, long p1, global::System.Collections.Generic.IDictionary<string, string> p2)
		{
			// Resolves notifyChangePlaybackRate(IJLjava/util/Map;)Z.
			if (id_notifyChangePlaybackRate_IJLjava_util_Map_ == IntPtr.Zero)
				id_notifyChangePlaybackRate_IJLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangePlaybackRate", "(IJLjava/util/Map;)Z");
			// Only the labels need a Java object.
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p2);
			try {
				// Order: rate, position, labels.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				// Calls Java with all three.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangePlaybackRate_IJLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p2);
				// Keeps the labels alive through the call.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached ID of the full notifyChangePlaybackRate overload.
		/// </summary>
		static IntPtr id_notifyChangePlaybackRate_IJLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeSubtitleTrack' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("notifyChangeSubtitleTrack", "(Ljava/lang/String;)Z", "")]
		unsafe bool NotifyChangeSubtitleTrackNative (string p0)
		{
			// Resolves notifyChangeSubtitleTrack(Ljava/lang/String;)Z.
			if (id_notifyChangeSubtitleTrack_Ljava_lang_String_ == IntPtr.Zero)
				id_notifyChangeSubtitleTrack_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "notifyChangeSubtitleTrack", "(Ljava/lang/String;)Z");
			// Makes a Java string for the subtitle-track value.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Returns the Java result.
				return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeSubtitleTrack_Ljava_lang_String_, __args);
			} finally {
				// Frees the string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of the one-argument notifyChangeSubtitleTrack.
		/// </summary>
		static IntPtr id_notifyChangeSubtitleTrack_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeSubtitleTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeSubtitleTrack", "(Ljava/lang/String;Ljava/util/Map;)Z", "")]
		unsafe bool NotifyChangeSubtitleTrackNative (string p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyChangeSubtitleTrack(Ljava/lang/String;Ljava/util/Map;)Z.
			if (id_notifyChangeSubtitleTrack_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyChangeSubtitleTrack_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeSubtitleTrack", "(Ljava/lang/String;Ljava/util/Map;)Z");
			// Creates the subtitle string and then the label map. Both are freed after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// String in slot 0 and map in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// Invokes the subtitle change with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeSubtitleTrack_Ljava_lang_String_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the string reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the dictionary reachable until Java returns.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the string-and-labels overload of notifyChangeSubtitleTrack.
		/// </summary>
		static IntPtr id_notifyChangeSubtitleTrack_Ljava_lang_String_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeSubtitleTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("notifyChangeSubtitleTrack", "(Ljava/lang/String;J)Z", "")]
		unsafe bool NotifyChangeSubtitleTrackNative (string p0, long p1)
		{
			// Resolves notifyChangeSubtitleTrack(Ljava/lang/String;J)Z.
			if (id_notifyChangeSubtitleTrack_Ljava_lang_String_J == IntPtr.Zero)
				id_notifyChangeSubtitleTrack_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "notifyChangeSubtitleTrack", "(Ljava/lang/String;J)Z");
			// Only the subtitle value needs a local reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Subtitle first, position second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// Returns the Java result.
				return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeSubtitleTrack_Ljava_lang_String_J, __args);
			} finally {
				// Frees the string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of the string-and-position overload of notifyChangeSubtitleTrack.
		/// </summary>
		static IntPtr id_notifyChangeSubtitleTrack_Ljava_lang_String_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeSubtitleTrack' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeSubtitleTrack", "(Ljava/lang/String;JLjava/util/Map;)Z", "")]
		unsafe bool NotifyChangeSubtitleTrackNative (string p0, long p1, global::System.Collections.Generic.IDictionary<string, string> p2)
		{
			// Resolves notifyChangeSubtitleTrack(Ljava/lang/String;JLjava/util/Map;)Z.
			if (id_notifyChangeSubtitleTrack_Ljava_lang_String_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyChangeSubtitleTrack_Ljava_lang_String_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeSubtitleTrack", "(Ljava/lang/String;JLjava/util/Map;)Z");
			// Two local references for the subtitle string and the labels.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p2);
			try {
				// Order: subtitle, position, labels.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				// Calls Java with all three.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeSubtitleTrack_Ljava_lang_String_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the subtitle string.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the label map.
				JNIEnv.DeleteLocalRef (native_p2);
				// Keeps the labels alive through the call.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached ID of the full notifyChangeSubtitleTrack overload.
		/// </summary>
		static IntPtr id_notifyChangeSubtitleTrack_Ljava_lang_String_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVideoTrack' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("notifyChangeVideoTrack", "(Ljava/lang/String;)Z", "")]
		unsafe bool NotifyChangeVideoTrackNative (string p0)
		{
			// Resolves notifyChangeVideoTrack(Ljava/lang/String;)Z.
			if (id_notifyChangeVideoTrack_Ljava_lang_String_ == IntPtr.Zero)
				id_notifyChangeVideoTrack_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "notifyChangeVideoTrack", "(Ljava/lang/String;)Z");
			// Makes a Java string for the new video-track value.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Returns the Java result.
				return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeVideoTrack_Ljava_lang_String_, __args);
			} finally {
				// Frees the string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of the one-argument notifyChangeVideoTrack.
		/// </summary>
		static IntPtr id_notifyChangeVideoTrack_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVideoTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeVideoTrack", "(Ljava/lang/String;Ljava/util/Map;)Z", "")]
		unsafe bool NotifyChangeVideoTrackNative (string p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyChangeVideoTrack(Ljava/lang/String;Ljava/util/Map;)Z.
			if (id_notifyChangeVideoTrack_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyChangeVideoTrack_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeVideoTrack", "(Ljava/lang/String;Ljava/util/Map;)Z");
			// Creates the video string and then the label map. Both are freed in the finally
			// block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// String in slot 0 and map in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// Invokes the video change with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeVideoTrack_Ljava_lang_String_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the string reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels reachable until the call ends.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the string-and-labels overload of notifyChangeVideoTrack.
		/// </summary>
		static IntPtr id_notifyChangeVideoTrack_Ljava_lang_String_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVideoTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("notifyChangeVideoTrack", "(Ljava/lang/String;J)Z", "")]
		unsafe bool NotifyChangeVideoTrackNative (string p0, long p1)
		{
			// Resolves notifyChangeVideoTrack(Ljava/lang/String;J)Z.
			if (id_notifyChangeVideoTrack_Ljava_lang_String_J == IntPtr.Zero)
				id_notifyChangeVideoTrack_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "notifyChangeVideoTrack", "(Ljava/lang/String;J)Z");
			// Only the video value needs a Java string.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Video value first, position second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// Returns the Java result.
				return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeVideoTrack_Ljava_lang_String_J, __args);
			} finally {
				// Frees the string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of the string-and-position overload of notifyChangeVideoTrack.
		/// </summary>
		static IntPtr id_notifyChangeVideoTrack_Ljava_lang_String_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVideoTrack' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeVideoTrack", "(Ljava/lang/String;JLjava/util/Map;)Z", "")]
		unsafe bool NotifyChangeVideoTrackNative (string p0, long p1, global::System.Collections.Generic.IDictionary<string, string> p2)
		{
			// Resolves notifyChangeVideoTrack(Ljava/lang/String;JLjava/util/Map;)Z.
			if (id_notifyChangeVideoTrack_Ljava_lang_String_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyChangeVideoTrack_Ljava_lang_String_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeVideoTrack", "(Ljava/lang/String;JLjava/util/Map;)Z");
			// Two local references, the video string and the label map.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p2);
			try {
				// Order: video value, position, labels.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				// Calls Java with all three.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeVideoTrack_Ljava_lang_String_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the video string.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the label map.
				JNIEnv.DeleteLocalRef (native_p2);
				// Keeps the labels alive until Java returns.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached ID of the full notifyChangeVideoTrack overload.
		/// </summary>
		static IntPtr id_notifyChangeVideoTrack_Ljava_lang_String_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("notifyChangeVolume", "(I)Z", "")]
		unsafe bool NotifyChangeVolumeNative (int p0)
		{
			// Resolves notifyChangeVolume(I)Z. The volume is passed as an int, with no range check
			// on this side.
			if (id_notifyChangeVolume_I == IntPtr.Zero)
				id_notifyChangeVolume_I = JNIEnv.GetMethodID (class_ref, "notifyChangeVolume", "(I)Z");
			// One int slot for the volume.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeVolume_I, __args);
		}

		/// <summary>
		/// Cached ID of the one-argument notifyChangeVolume.
		/// </summary>
		static IntPtr id_notifyChangeVolume_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVolume' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeVolume", "(ILjava/util/Map;)Z", "")]
		unsafe bool NotifyChangeVolumeNative (int p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyChangeVolume(ILjava/util/Map;)Z.
			if (id_notifyChangeVolume_ILjava_util_Map_ == IntPtr.Zero)
				id_notifyChangeVolume_ILjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeVolume", "(ILjava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Volume first, then map.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Invokes the volume change with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeVolume_ILjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels reachable.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the int-and-labels overload of notifyChangeVolume.
		/// </summary>
		static IntPtr id_notifyChangeVolume_ILjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVolume' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		[Register ("notifyChangeVolume", "(IJ)Z", "")]
		unsafe bool NotifyChangeVolumeNative (int p0, long p1)
		{
			// Resolves notifyChangeVolume(IJ)Z.
			if (id_notifyChangeVolume_IJ == IntPtr.Zero)
				id_notifyChangeVolume_IJ = JNIEnv.GetMethodID (class_ref, "notifyChangeVolume", "(IJ)Z");
			// Int volume in slot 0 and long position in slot 1.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeVolume_IJ, __args);
		}

		/// <summary>
		/// Cached ID of the int-and-position overload of notifyChangeVolume.
		/// </summary>
		static IntPtr id_notifyChangeVolume_IJ;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVolume' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeVolume", "(IJLjava/util/Map;)Z", "")]
		unsafe bool NotifyChangeVolumeNative (int p0, long p1, global::System.Collections.Generic.IDictionary<string, string> p2)
		{
			// Resolves notifyChangeVolume(IJLjava/util/Map;)Z.
			if (id_notifyChangeVolume_IJLjava_util_Map_ == IntPtr.Zero)
				id_notifyChangeVolume_IJLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeVolume", "(IJLjava/util/Map;)Z");
			// Only the labels need a local reference.
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p2);
			try {
				// Order: volume, position, labels.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				// Calls Java with all three.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeVolume_IJLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p2);
				// Keeps the labels alive through the call.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached ID of the full notifyChangeVolume overload.
		/// </summary>
		static IntPtr id_notifyChangeVolume_IJLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeWindowState' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("notifyChangeWindowState", "(Ljava/lang/String;)Z", "")]
		unsafe bool NotifyChangeWindowStateNative (string p0)
		{
			// Resolves notifyChangeWindowState(Ljava/lang/String;)Z. The window state travels as a
			// string, not as an enum.
			if (id_notifyChangeWindowState_Ljava_lang_String_ == IntPtr.Zero)
				id_notifyChangeWindowState_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "notifyChangeWindowState", "(Ljava/lang/String;)Z");
			// Creates a Java string for the window state.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Returns the Java result.
				return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeWindowState_Ljava_lang_String_, __args);
			} finally {
				// Frees the string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of the one-argument notifyChangeWindowState.
		/// </summary>
		static IntPtr id_notifyChangeWindowState_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeWindowState' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeWindowState", "(Ljava/lang/String;Ljava/util/Map;)Z", "")]
		unsafe bool NotifyChangeWindowStateNative (string p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyChangeWindowState(Ljava/lang/String;Ljava/util/Map;)Z.
			if (id_notifyChangeWindowState_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyChangeWindowState_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeWindowState", "(Ljava/lang/String;Ljava/util/Map;)Z");
			// Creates the state string and then the label map. Both are released afterwards.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// String in slot 0 and map in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// Invokes the window-state change with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeWindowState_Ljava_lang_String_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the string reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels reachable.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the string-and-labels overload of notifyChangeWindowState.
		/// </summary>
		static IntPtr id_notifyChangeWindowState_Ljava_lang_String_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeWindowState' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("notifyChangeWindowState", "(Ljava/lang/String;J)Z", "")]
		unsafe bool NotifyChangeWindowStateNative (string p0, long p1)
		{
			// Resolves notifyChangeWindowState(Ljava/lang/String;J)Z.
			if (id_notifyChangeWindowState_Ljava_lang_String_J == IntPtr.Zero)
				id_notifyChangeWindowState_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "notifyChangeWindowState", "(Ljava/lang/String;J)Z");
			// Only the state string needs a local reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// State first, position second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// Returns the Java result.
				return JNIEnv.CallBooleanMethod (Handle, id_notifyChangeWindowState_Ljava_lang_String_J, __args);
			} finally {
				// Frees the string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of the string-and-position overload of notifyChangeWindowState.
		/// </summary>
		static IntPtr id_notifyChangeWindowState_Ljava_lang_String_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeWindowState' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyChangeWindowState", "(Ljava/lang/String;JLjava/util/Map;)Z", "")]
		unsafe bool NotifyChangeWindowStateNative (string p0, long p1, global::System.Collections.Generic.IDictionary<string, string> p2)
		{
			// Resolves notifyChangeWindowState(Ljava/lang/String;JLjava/util/Map;)Z.
			if (id_notifyChangeWindowState_Ljava_lang_String_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyChangeWindowState_Ljava_lang_String_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyChangeWindowState", "(Ljava/lang/String;JLjava/util/Map;)Z");
			// Two local references, the state string and the labels.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p2);
			try {
				// Order: state, position, labels.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				// Calls Java with all three.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyChangeWindowState_Ljava_lang_String_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the state string.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the label map.
				JNIEnv.DeleteLocalRef (native_p2);
				// Keeps the labels alive through the call.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached ID of the full notifyChangeWindowState overload.
		/// </summary>
		static IntPtr id_notifyChangeWindowState_Ljava_lang_String_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCustomEvent' and count(parameter)=0]"
		[Register ("notifyCustomEvent", "()Z", "")]
		bool NotifyCustomEventNative ()
		{
			// Resolves notifyCustomEvent()Z. Like the other plain event notifications, it has no
			// value argument, only an optional position and labels.
			if (id_notifyCustomEvent == IntPtr.Zero)
				id_notifyCustomEvent = JNIEnv.GetMethodID (class_ref, "notifyCustomEvent", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyCustomEvent);
		}

		/// <summary>
		/// Cached ID of notifyCustomEvent with no arguments.
		/// </summary>
		static IntPtr id_notifyCustomEvent;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCustomEvent' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyCustomEvent", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyCustomEventNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyCustomEvent(Ljava/util/Map;)Z.
			if (id_notifyCustomEvent_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyCustomEvent_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyCustomEvent", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes the custom event with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyCustomEvent_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyCustomEvent.
		/// </summary>
		static IntPtr id_notifyCustomEvent_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCustomEvent' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyCustomEvent", "(J)Z", "")]
		unsafe bool NotifyCustomEventNative (long p0)
		{
			// Resolves notifyCustomEvent(J)Z.
			if (id_notifyCustomEvent_J == IntPtr.Zero)
				id_notifyCustomEvent_J = JNIEnv.GetMethodID (class_ref, "notifyCustomEvent", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyCustomEvent_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyCustomEvent.
		/// </summary>
		static IntPtr id_notifyCustomEvent_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCustomEvent' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyCustomEvent", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyCustomEventNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyCustomEvent(JLjava/util/Map;)Z.
			if (id_notifyCustomEvent_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyCustomEvent_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyCustomEvent", "(JLjava/util/Map;)Z");
			// Only the labels need a local reference.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position first, then map.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with position and labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyCustomEvent_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyCustomEvent.
		/// </summary>
		static IntPtr id_notifyCustomEvent_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMApprove' and count(parameter)=0]"
		[Register ("notifyDRMApprove", "()Z", "")]
		bool NotifyDrmApproveNative ()
		{
			// Resolves the Java notifyDRMApprove()Z. The managed name spells it Drm, but the JNI
			// lookup needs the Java spelling DRM.
			if (id_notifyDRMApprove == IntPtr.Zero)
				id_notifyDRMApprove = JNIEnv.GetMethodID (class_ref, "notifyDRMApprove", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyDRMApprove);
		}

		/// <summary>
		/// Cached ID of notifyDRMApprove with no arguments.
		/// </summary>
		static IntPtr id_notifyDRMApprove;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMApprove' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyDRMApprove", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyDrmApproveNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyDRMApprove(Ljava/util/Map;)Z.
			if (id_notifyDRMApprove_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyDRMApprove_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyDRMApprove", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes DRM approve with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyDRMApprove_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyDRMApprove.
		/// </summary>
		static IntPtr id_notifyDRMApprove_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMApprove' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyDRMApprove", "(J)Z", "")]
		unsafe bool NotifyDrmApproveNative (long p0)
		{
			// Resolves notifyDRMApprove(J)Z.
			if (id_notifyDRMApprove_J == IntPtr.Zero)
				id_notifyDRMApprove_J = JNIEnv.GetMethodID (class_ref, "notifyDRMApprove", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyDRMApprove_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyDRMApprove.
		/// </summary>
		static IntPtr id_notifyDRMApprove_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMApprove' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyDRMApprove", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyDrmApproveNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyDRMApprove(JLjava/util/Map;)Z.
			if (id_notifyDRMApprove_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyDRMApprove_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyDRMApprove", "(JLjava/util/Map;)Z");
			// Only the labels need conversion.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position in slot 0 and map in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyDRMApprove_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyDRMApprove.
		/// </summary>
		static IntPtr id_notifyDRMApprove_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMDeny' and count(parameter)=0]"
		[Register ("notifyDRMDeny", "()Z", "")]
		bool NotifyDrmDenyNative ()
		{
			// Resolves notifyDRMDeny()Z, using the Java DRM spelling.
			if (id_notifyDRMDeny == IntPtr.Zero)
				id_notifyDRMDeny = JNIEnv.GetMethodID (class_ref, "notifyDRMDeny", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyDRMDeny);
		}

		/// <summary>
		/// Cached ID of notifyDRMDeny with no arguments.
		/// </summary>
		static IntPtr id_notifyDRMDeny;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMDeny' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyDRMDeny", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyDrmDenyNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyDRMDeny(Ljava/util/Map;)Z.
			if (id_notifyDRMDeny_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyDRMDeny_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyDRMDeny", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes DRM deny with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyDRMDeny_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyDRMDeny.
		/// </summary>
		static IntPtr id_notifyDRMDeny_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMDeny' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyDRMDeny", "(J)Z", "")]
		unsafe bool NotifyDrmDenyNative (long p0)
		{
			// Resolves notifyDRMDeny(J)Z.
			if (id_notifyDRMDeny_J == IntPtr.Zero)
				id_notifyDRMDeny_J = JNIEnv.GetMethodID (class_ref, "notifyDRMDeny", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyDRMDeny_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyDRMDeny.
		/// </summary>
		static IntPtr id_notifyDRMDeny_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMDeny' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyDRMDeny", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyDrmDenyNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyDRMDeny(JLjava/util/Map;)Z.
			if (id_notifyDRMDeny_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyDRMDeny_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyDRMDeny", "(JLjava/util/Map;)Z");
			// Only the labels need a Java object.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position first, map second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyDRMDeny_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyDRMDeny.
		/// </summary>
		static IntPtr id_notifyDRMDeny_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMFail' and count(parameter)=0]"
		[Register ("notifyDRMFail", "()Z", "")]
		bool NotifyDrmFailNative ()
		{
			// Resolves notifyDRMFail()Z.
			if (id_notifyDRMFail == IntPtr.Zero)
				id_notifyDRMFail = JNIEnv.GetMethodID (class_ref, "notifyDRMFail", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyDRMFail);
		}

		/// <summary>
		/// Cached ID of notifyDRMFail with no arguments.
		/// </summary>
		static IntPtr id_notifyDRMFail;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMFail' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyDRMFail", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyDrmFailNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyDRMFail(Ljava/util/Map;)Z.
			if (id_notifyDRMFail_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyDRMFail_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyDRMFail", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes DRM fail with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyDRMFail_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyDRMFail.
		/// </summary>
		static IntPtr id_notifyDRMFail_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMFail' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyDRMFail", "(J)Z", "")]
		unsafe bool NotifyDrmFailNative (long p0)
		{
			// Resolves notifyDRMFail(J)Z.
			if (id_notifyDRMFail_J == IntPtr.Zero)
				id_notifyDRMFail_J = JNIEnv.GetMethodID (class_ref, "notifyDRMFail", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyDRMFail_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyDRMFail.
		/// </summary>
		static IntPtr id_notifyDRMFail_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMFail' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyDRMFail", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyDrmFailNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyDRMFail(JLjava/util/Map;)Z.
			if (id_notifyDRMFail_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyDRMFail_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyDRMFail", "(JLjava/util/Map;)Z");
			// Only the labels need conversion.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position in slot 0 and map in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyDRMFail_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyDRMFail.
		/// </summary>
		static IntPtr id_notifyDRMFail_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEnd' and count(parameter)=0]"
		[Register ("notifyEnd", "()Z", "")]
		bool NotifyEndNative ()
		{
			// Resolves notifyEnd()Z.
			if (id_notifyEnd == IntPtr.Zero)
				id_notifyEnd = JNIEnv.GetMethodID (class_ref, "notifyEnd", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyEnd);
		}

		/// <summary>
		/// Cached ID of notifyEnd with no arguments.
		/// </summary>
		static IntPtr id_notifyEnd;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEnd' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyEnd", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyEndNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyEnd(Ljava/util/Map;)Z.
			if (id_notifyEnd_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyEnd_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyEnd", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes the end notification with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyEnd_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyEnd.
		/// </summary>
		static IntPtr id_notifyEnd_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEnd' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyEnd", "(J)Z", "")]
		unsafe bool NotifyEndNative (long p0)
		{
			// Resolves notifyEnd(J)Z.
			if (id_notifyEnd_J == IntPtr.Zero)
				id_notifyEnd_J = JNIEnv.GetMethodID (class_ref, "notifyEnd", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyEnd_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyEnd.
		/// </summary>
		static IntPtr id_notifyEnd_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEnd' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyEnd", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyEndNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyEnd(JLjava/util/Map;)Z.
			if (id_notifyEnd_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyEnd_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyEnd", "(JLjava/util/Map;)Z");
			// Only the labels need a local reference.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position first, then map.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyEnd_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyEnd.
		/// </summary>
		static IntPtr id_notifyEnd_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEngage' and count(parameter)=0]"
		[Register ("notifyEngage", "()Z", "")]
		bool NotifyEngageNative ()
		{
			// Resolves notifyEngage()Z.
			if (id_notifyEngage == IntPtr.Zero)
				id_notifyEngage = JNIEnv.GetMethodID (class_ref, "notifyEngage", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyEngage);
		}

		/// <summary>
		/// Cached ID of notifyEngage with no arguments.
		/// </summary>
		static IntPtr id_notifyEngage;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEngage' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyEngage", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyEngageNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyEngage(Ljava/util/Map;)Z.
			if (id_notifyEngage_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyEngage_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyEngage", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes engage with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyEngage_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyEngage.
		/// </summary>
		static IntPtr id_notifyEngage_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEngage' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyEngage", "(J)Z", "")]
		unsafe bool NotifyEngageNative (long p0)
		{
			// Resolves notifyEngage(J)Z.
			if (id_notifyEngage_J == IntPtr.Zero)
				id_notifyEngage_J = JNIEnv.GetMethodID (class_ref, "notifyEngage", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyEngage_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyEngage.
		/// </summary>
		static IntPtr id_notifyEngage_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEngage' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyEngage", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyEngageNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyEngage(JLjava/util/Map;)Z.
			if (id_notifyEngage_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyEngage_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyEngage", "(JLjava/util/Map;)Z");
			// Only the labels need conversion.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position in slot 0 and map in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyEngage_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyEngage.
		/// </summary>
		static IntPtr id_notifyEngage_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyError' and count(parameter)=0]"
		[Register ("notifyError", "()Z", "")]
		bool NotifyErrorNative ()
		{
			// Resolves notifyError()Z. The boolean it returns is Java's outcome for the
			// notification, not an error code.
			if (id_notifyError == IntPtr.Zero)
				id_notifyError = JNIEnv.GetMethodID (class_ref, "notifyError", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyError);
		}

		/// <summary>
		/// Cached ID of notifyError with no arguments.
		/// </summary>
		static IntPtr id_notifyError;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyError' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyError", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyErrorNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyError(Ljava/util/Map;)Z.
			if (id_notifyError_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyError_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyError", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes the error notification with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyError_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyError.
		/// </summary>
		static IntPtr id_notifyError_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyError' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyError", "(J)Z", "")]
		unsafe bool NotifyErrorNative (long p0)
		{
			// Resolves notifyError(J)Z.
			if (id_notifyError_J == IntPtr.Zero)
				id_notifyError_J = JNIEnv.GetMethodID (class_ref, "notifyError", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyError_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyError.
		/// </summary>
		static IntPtr id_notifyError_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyError' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyError", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyErrorNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyError(JLjava/util/Map;)Z.
			if (id_notifyError_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyError_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyError", "(JLjava/util/Map;)Z");
			// Only the labels need a Java object.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position first, map second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyError_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyError.
		/// </summary>
		static IntPtr id_notifyError_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyLoad' and count(parameter)=0]"
		[Register ("notifyLoad", "()Z", "")]
		bool NotifyLoadNative ()
		{
			// Resolves notifyLoad()Z.
			if (id_notifyLoad == IntPtr.Zero)
				id_notifyLoad = JNIEnv.GetMethodID (class_ref, "notifyLoad", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyLoad);
		}

		/// <summary>
		/// Cached ID of notifyLoad with no arguments.
		/// </summary>
		static IntPtr id_notifyLoad;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyLoad' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyLoad", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyLoadNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyLoad(Ljava/util/Map;)Z.
			if (id_notifyLoad_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyLoad_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyLoad", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes load with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyLoad_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyLoad.
		/// </summary>
		static IntPtr id_notifyLoad_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyLoad' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyLoad", "(J)Z", "")]
		unsafe bool NotifyLoadNative (long p0)
		{
			// Resolves notifyLoad(J)Z.
			if (id_notifyLoad_J == IntPtr.Zero)
				id_notifyLoad_J = JNIEnv.GetMethodID (class_ref, "notifyLoad", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyLoad_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyLoad.
		/// </summary>
		static IntPtr id_notifyLoad_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyLoad' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyLoad", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyLoadNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyLoad(JLjava/util/Map;)Z.
			if (id_notifyLoad_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyLoad_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyLoad", "(JLjava/util/Map;)Z");
			// Only the labels need conversion.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position in slot 0 and map in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyLoad_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyLoad.
		/// </summary>
		static IntPtr id_notifyLoad_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPause' and count(parameter)=0]"
		[Register ("notifyPause", "()Z", "")]
		bool NotifyPauseNative ()
		{
			// Resolves notifyPause()Z.
			if (id_notifyPause == IntPtr.Zero)
				id_notifyPause = JNIEnv.GetMethodID (class_ref, "notifyPause", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyPause);
		}

		/// <summary>
		/// Cached ID of notifyPause with no arguments.
		/// </summary>
		static IntPtr id_notifyPause;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPause' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyPause", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyPauseNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyPause(Ljava/util/Map;)Z.
			if (id_notifyPause_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyPause_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyPause", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes pause with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyPause_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyPause.
		/// </summary>
		static IntPtr id_notifyPause_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPause' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyPause", "(J)Z", "")]
		unsafe bool NotifyPauseNative (long p0)
		{
			// Resolves notifyPause(J)Z.
			if (id_notifyPause_J == IntPtr.Zero)
				id_notifyPause_J = JNIEnv.GetMethodID (class_ref, "notifyPause", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyPause_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyPause.
		/// </summary>
		static IntPtr id_notifyPause_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPause' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyPause", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyPauseNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyPause(JLjava/util/Map;)Z.
			if (id_notifyPause_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyPause_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyPause", "(JLjava/util/Map;)Z");
			// Only the labels need a local reference.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position first, then map.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyPause_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyPause.
		/// </summary>
		static IntPtr id_notifyPause_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPlay' and count(parameter)=0]"
		[Register ("notifyPlay", "()Z", "")]
		bool NotifyPlayNative ()
		{
			// Resolves notifyPlay()Z.
			if (id_notifyPlay == IntPtr.Zero)
				id_notifyPlay = JNIEnv.GetMethodID (class_ref, "notifyPlay", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyPlay);
		}

		/// <summary>
		/// Cached ID of notifyPlay with no arguments.
		/// </summary>
		static IntPtr id_notifyPlay;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPlay' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyPlay", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyPlayNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyPlay(Ljava/util/Map;)Z.
			if (id_notifyPlay_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyPlay_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyPlay", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes play with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyPlay_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyPlay.
		/// </summary>
		static IntPtr id_notifyPlay_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPlay' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyPlay", "(J)Z", "")]
		unsafe bool NotifyPlayNative (long p0)
		{
			// Resolves notifyPlay(J)Z.
			if (id_notifyPlay_J == IntPtr.Zero)
				id_notifyPlay_J = JNIEnv.GetMethodID (class_ref, "notifyPlay", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyPlay_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyPlay.
		/// </summary>
		static IntPtr id_notifyPlay_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPlay' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyPlay", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyPlayNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyPlay(JLjava/util/Map;)Z.
			if (id_notifyPlay_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyPlay_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyPlay", "(JLjava/util/Map;)Z");
			// Only the labels need conversion.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position in slot 0 and map in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyPlay_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyPlay.
		/// </summary>
		static IntPtr id_notifyPlay_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySeekStart' and count(parameter)=0]"
		[Register ("notifySeekStart", "()Z", "")]
		bool NotifySeekStartNative ()
		{
			// Resolves notifySeekStart()Z. The shown code has no matching seek-end call; Java
			// decides what ends a seek.
			if (id_notifySeekStart == IntPtr.Zero)
				id_notifySeekStart = JNIEnv.GetMethodID (class_ref, "notifySeekStart", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifySeekStart);
		}

		/// <summary>
		/// Cached ID of notifySeekStart with no arguments.
		/// </summary>
		static IntPtr id_notifySeekStart;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySeekStart' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifySeekStart", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifySeekStartNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifySeekStart(Ljava/util/Map;)Z.
			if (id_notifySeekStart_Ljava_util_Map_ == IntPtr.Zero)
				id_notifySeekStart_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifySeekStart", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes seek start with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifySeekStart_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifySeekStart.
		/// </summary>
		static IntPtr id_notifySeekStart_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySeekStart' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifySeekStart", "(J)Z", "")]
		unsafe bool NotifySeekStartNative (long p0)
		{
			// Resolves notifySeekStart(J)Z.
			if (id_notifySeekStart_J == IntPtr.Zero)
				id_notifySeekStart_J = JNIEnv.GetMethodID (class_ref, "notifySeekStart", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifySeekStart_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifySeekStart.
		/// </summary>
		static IntPtr id_notifySeekStart_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySeekStart' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifySeekStart", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifySeekStartNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifySeekStart(JLjava/util/Map;)Z.
			if (id_notifySeekStart_JLjava_util_Map_ == IntPtr.Zero)
				id_notifySeekStart_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifySeekStart", "(JLjava/util/Map;)Z");
			// Only the labels need a Java object.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position first, map second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifySeekStart_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifySeekStart.
		/// </summary>
		static IntPtr id_notifySeekStart_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySkipAd' and count(parameter)=0]"
		[Register ("notifySkipAd", "()Z", "")]
		bool NotifySkipAdNative ()
		{
			// Resolves notifySkipAd()Z.
			if (id_notifySkipAd == IntPtr.Zero)
				id_notifySkipAd = JNIEnv.GetMethodID (class_ref, "notifySkipAd", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifySkipAd);
		}

		/// <summary>
		/// Cached ID of notifySkipAd with no arguments.
		/// </summary>
		static IntPtr id_notifySkipAd;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySkipAd' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifySkipAd", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifySkipAdNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifySkipAd(Ljava/util/Map;)Z.
			if (id_notifySkipAd_Ljava_util_Map_ == IntPtr.Zero)
				id_notifySkipAd_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifySkipAd", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes skip-ad with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifySkipAd_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifySkipAd.
		/// </summary>
		static IntPtr id_notifySkipAd_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySkipAd' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifySkipAd", "(J)Z", "")]
		unsafe bool NotifySkipAdNative (long p0)
		{
			// Resolves notifySkipAd(J)Z.
			if (id_notifySkipAd_J == IntPtr.Zero)
				id_notifySkipAd_J = JNIEnv.GetMethodID (class_ref, "notifySkipAd", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifySkipAd_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifySkipAd.
		/// </summary>
		static IntPtr id_notifySkipAd_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySkipAd' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifySkipAd", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifySkipAdNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifySkipAd(JLjava/util/Map;)Z.
			if (id_notifySkipAd_JLjava_util_Map_ == IntPtr.Zero)
				id_notifySkipAd_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifySkipAd", "(JLjava/util/Map;)Z");
			// Only the labels need conversion.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position in slot 0 and map in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifySkipAd_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifySkipAd.
		/// </summary>
		static IntPtr id_notifySkipAd_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyTransferPlayback' and count(parameter)=0]"
		[Register ("notifyTransferPlayback", "()Z", "")]
		bool NotifyTransferPlaybackNative ()
		{
			// Resolves notifyTransferPlayback()Z.
			if (id_notifyTransferPlayback == IntPtr.Zero)
				id_notifyTransferPlayback = JNIEnv.GetMethodID (class_ref, "notifyTransferPlayback", "()Z");
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyTransferPlayback);
		}

		/// <summary>
		/// Cached ID of notifyTransferPlayback with no arguments.
		/// </summary>
		static IntPtr id_notifyTransferPlayback;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyTransferPlayback' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyTransferPlayback", "(Ljava/util/Map;)Z", "")]
		unsafe bool NotifyTransferPlaybackNative (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			// Resolves notifyTransferPlayback(Ljava/util/Map;)Z.
			if (id_notifyTransferPlayback_Ljava_util_Map_ == IntPtr.Zero)
				id_notifyTransferPlayback_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyTransferPlayback", "(Ljava/util/Map;)Z");
			// Converts the labels into a Java map.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Invokes transfer-playback with labels.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyTransferPlayback_Ljava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the labels reachable.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached ID of the labels overload of notifyTransferPlayback.
		/// </summary>
		static IntPtr id_notifyTransferPlayback_Ljava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyTransferPlayback' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("notifyTransferPlayback", "(J)Z", "")]
		unsafe bool NotifyTransferPlaybackNative (long p0)
		{
			// Resolves notifyTransferPlayback(J)Z.
			if (id_notifyTransferPlayback_J == IntPtr.Zero)
				id_notifyTransferPlayback_J = JNIEnv.GetMethodID (class_ref, "notifyTransferPlayback", "(J)Z");
			// One slot for the position.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java result.
			return JNIEnv.CallBooleanMethod (Handle, id_notifyTransferPlayback_J, __args);
		}

		/// <summary>
		/// Cached ID of the position overload of notifyTransferPlayback.
		/// </summary>
		static IntPtr id_notifyTransferPlayback_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyTransferPlayback' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("notifyTransferPlayback", "(JLjava/util/Map;)Z", "")]
		unsafe bool NotifyTransferPlaybackNative (long p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			// Resolves notifyTransferPlayback(JLjava/util/Map;)Z.
			if (id_notifyTransferPlayback_JLjava_util_Map_ == IntPtr.Zero)
				id_notifyTransferPlayback_JLjava_util_Map_ = JNIEnv.GetMethodID (class_ref, "notifyTransferPlayback", "(JLjava/util/Map;)Z");
			// Only the labels need a local reference.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			try {
				// Position first, then map.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Calls Java with both arguments.
				bool __ret = JNIEnv.CallBooleanMethod (Handle, id_notifyTransferPlayback_JLjava_util_Map_, __args);
				return __ret;
			} finally {
				// Frees the map reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the labels alive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached ID of the position-and-labels overload of notifyTransferPlayback.
		/// </summary>
		static IntPtr id_notifyTransferPlayback_JLjava_util_Map_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStart' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyBufferStart (long position)
		{
			// Public entry for buffer start at a given position. It reaches the Java
			// notifyBufferStart(J) and returns its boolean as is.
			return NotifyBufferStartNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStart' and count(parameter)=0]"
		public bool NotifyBufferStart ()
		{
			// Buffer start with no position or labels. It reaches notifyBufferStart().
			return NotifyBufferStartNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStart' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyBufferStart (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Converts the read-only labels to IDictionary with
			// ReadOnlyDictionaryExt.ToDictionary, because the native overload marshals an
			// IDictionary into a Java map.
			return NotifyBufferStartNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStart' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyBufferStart (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Position and labels together. The position passes through unchanged, and only the
			// labels are converted before the (JLjava/util/Map;)Z overload is called.
			return NotifyBufferStartNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStop' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyBufferStop (long position)
		{
			// Buffer stop at a position. It reaches notifyBufferStop(J).
			return NotifyBufferStopNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStop' and count(parameter)=0]"
		public bool NotifyBufferStop ()
		{
			// Buffer stop with no arguments.
			return NotifyBufferStopNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStop' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyBufferStop (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Converts the labels and reaches notifyBufferStop(Map).
			return NotifyBufferStopNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyBufferStop' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyBufferStop (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Position plus converted labels go to notifyBufferStop(long, Map).
			return NotifyBufferStopNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCallToAction' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyCallToAction (long position)
		{
			// Call-to-action at a position.
			return NotifyCallToActionNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCallToAction' and count(parameter)=0]"
		public bool NotifyCallToAction ()
		{
			// Call-to-action with no arguments.
			return NotifyCallToActionNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCallToAction' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyCallToAction (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Call-to-action with labels converted to IDictionary.
			return NotifyCallToActionNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCallToAction' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyCallToAction (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Call-to-action with position and converted labels.
			return NotifyCallToActionNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeAudioTrack' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeAudioTrack (string newAudio, long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// The public parameter order, audio value then position then labels, matches the
			// native overload and its Java signature, so the arguments are forwarded in place.
			return NotifyChangeAudioTrackNative (newAudio, position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeAudioTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		public bool NotifyChangeAudioTrack (string newAudio, long position)
		{
			// Audio-track change with a position and no labels.
			return NotifyChangeAudioTrackNative (newAudio, position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeAudioTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeAudioTrack (string newAudio, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Audio-track change with labels converted for the native map overload.
			return NotifyChangeAudioTrackNative (newAudio, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeAudioTrack' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		public bool NotifyChangeAudioTrack (string newAudio)
		{
			// Audio-track change with only the new value.
			return NotifyChangeAudioTrackNative (newAudio);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeBitrate' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeBitrate (int newBitrate, long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Bitrate change with position and labels. The int bitrate and the long position are
			// forwarded unchanged.
			return NotifyChangeBitrateNative (newBitrate, position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeBitrate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		public bool NotifyChangeBitrate (int newBitrate, long position)
		{
			// Bitrate change with a position.
			return NotifyChangeBitrateNative (newBitrate, position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeBitrate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeBitrate (int newBitrate, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Bitrate change with converted labels.
			return NotifyChangeBitrateNative (newBitrate, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeBitrate' and count(parameter)=1 and parameter[1][@type='int']]"
		public bool NotifyChangeBitrate (int newBitrate)
		{
			// Bitrate change with only the new bitrate.
			return NotifyChangeBitrateNative (newBitrate);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeCDN' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeCDN (string newCdn, long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Public name NotifyChangeCDN forwards to NotifyChangeCdnNative, which calls the Java
			// notifyChangeCDN with name, position and converted labels.
			return NotifyChangeCdnNative (newCdn, position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeCDN' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		public bool NotifyChangeCDN (string newCdn, long position)
		{
			// CDN change with a position.
			return NotifyChangeCdnNative (newCdn, position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeCDN' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeCDN (string newCdn, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// CDN change with converted labels.
			return NotifyChangeCdnNative (newCdn, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeCDN' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		public bool NotifyChangeCDN (string newCdn)
		{
			// CDN change with only the new name.
			return NotifyChangeCdnNative (newCdn);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangePlaybackRate' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangePlaybackRate (int newPlaybackRate, long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Playback-rate change with position and labels. The rate stays an int all the way to
			// Java.
			return NotifyChangePlaybackRateNative (newPlaybackRate, position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangePlaybackRate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		public bool NotifyChangePlaybackRate (int newPlaybackRate, long position)
		{
			// Playback-rate change with a position.
			return NotifyChangePlaybackRateNative (newPlaybackRate, position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangePlaybackRate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangePlaybackRate (int newPlaybackRate, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Playback-rate change with converted labels.
			return NotifyChangePlaybackRateNative (newPlaybackRate, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangePlaybackRate' and count(parameter)=1 and parameter[1][@type='int']]"
		public bool NotifyChangePlaybackRate (int newPlaybackRate)
		{
			// Playback-rate change with only the new rate.
			return NotifyChangePlaybackRateNative (newPlaybackRate);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeSubtitleTrack' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeSubtitleTrack (string newSubtitle, long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Subtitle-track change with position and converted labels.
			return NotifyChangeSubtitleTrackNative (newSubtitle, position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeSubtitleTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		public bool NotifyChangeSubtitleTrack (string newSubtitle, long position)
		{
			// Subtitle-track change with a position.
			return NotifyChangeSubtitleTrackNative (newSubtitle, position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeSubtitleTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeSubtitleTrack (string newSubtitle, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Subtitle-track change with converted labels.
			return NotifyChangeSubtitleTrackNative (newSubtitle, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeSubtitleTrack' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		public bool NotifyChangeSubtitleTrack (string newSubtitle)
		{
			// Subtitle-track change with only the new value.
			return NotifyChangeSubtitleTrackNative (newSubtitle);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVideoTrack' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeVideoTrack (string newVideo, long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Video-track change with position and converted labels.
			return NotifyChangeVideoTrackNative (newVideo, position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVideoTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		public bool NotifyChangeVideoTrack (string newVideo, long position)
		{
			// Video-track change with a position.
			return NotifyChangeVideoTrackNative (newVideo, position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVideoTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeVideoTrack (string newVideo, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Video-track change with converted labels.
			return NotifyChangeVideoTrackNative (newVideo, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVideoTrack' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		public bool NotifyChangeVideoTrack (string newVideo)
		{
			// Video-track change with only the new value.
			return NotifyChangeVideoTrackNative (newVideo);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVolume' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeVolume (int newVolume, long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Volume change with position and converted labels. The int volume goes to Java
			// without a range check.
			return NotifyChangeVolumeNative (newVolume, position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVolume' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		public bool NotifyChangeVolume (int newVolume, long position)
		{
			// Volume change with a position.
			return NotifyChangeVolumeNative (newVolume, position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVolume' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeVolume (int newVolume, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Volume change with converted labels.
			return NotifyChangeVolumeNative (newVolume, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeVolume' and count(parameter)=1 and parameter[1][@type='int']]"
		public bool NotifyChangeVolume (int newVolume)
		{
			// Volume change with only the new volume.
			return NotifyChangeVolumeNative (newVolume);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeWindowState' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeWindowState (string newState, long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Window-state change with position and converted labels. The state is a free-form
			// string.
			return NotifyChangeWindowStateNative (newState, position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeWindowState' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		public bool NotifyChangeWindowState (string newState, long position)
		{
			// Window-state change with a position.
			return NotifyChangeWindowStateNative (newState, position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeWindowState' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyChangeWindowState (string newState, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Window-state change with converted labels.
			return NotifyChangeWindowStateNative (newState, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyChangeWindowState' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		public bool NotifyChangeWindowState (string newState)
		{
			// Window-state change with only the new state.
			return NotifyChangeWindowStateNative (newState);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCustomEvent' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyCustomEvent (long position)
		{
			// Custom event at a position.
			return NotifyCustomEventNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCustomEvent' and count(parameter)=0]"
		public bool NotifyCustomEvent ()
		{
			// Custom event with no arguments.
			return NotifyCustomEventNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCustomEvent' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyCustomEvent (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Custom event with converted labels.
			return NotifyCustomEventNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyCustomEvent' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyCustomEvent (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Custom event with position and converted labels.
			return NotifyCustomEventNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMApprove' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyDRMApprove (long position)
		{
			// DRM approve at a position. The public name keeps the DRM spelling and forwards to
			// NotifyDrmApproveNative.
			return NotifyDrmApproveNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMApprove' and count(parameter)=0]"
		public bool NotifyDRMApprove ()
		{
			// DRM approve with no arguments.
			return NotifyDrmApproveNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMApprove' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyDRMApprove (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// DRM approve with converted labels.
			return NotifyDrmApproveNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMApprove' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyDRMApprove (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// DRM approve with position and converted labels.
			return NotifyDrmApproveNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMDeny' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyDRMDeny (long position)
		{
			// DRM deny at a position.
			return NotifyDrmDenyNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMDeny' and count(parameter)=0]"
		public bool NotifyDRMDeny ()
		{
			// DRM deny with no arguments.
			return NotifyDrmDenyNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMDeny' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyDRMDeny (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// DRM deny with converted labels.
			return NotifyDrmDenyNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMDeny' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyDRMDeny (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// DRM deny with position and converted labels.
			return NotifyDrmDenyNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMFail' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyDRMFail (long position)
		{
			// DRM failure at a position.
			return NotifyDrmFailNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMFail' and count(parameter)=0]"
		public bool NotifyDRMFail ()
		{
			// DRM failure with no arguments.
			return NotifyDrmFailNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMFail' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyDRMFail (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// DRM failure with converted labels.
			return NotifyDrmFailNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyDRMFail' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyDRMFail (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// DRM failure with position and converted labels.
			return NotifyDrmFailNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEnd' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyEnd (long position)
		{
			// End at a position.
			return NotifyEndNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEnd' and count(parameter)=0]"
		public bool NotifyEnd ()
		{
			// End with no arguments.
			return NotifyEndNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEnd' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyEnd (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// End with converted labels.
			return NotifyEndNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEnd' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyEnd (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// End with position and converted labels.
			return NotifyEndNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEngage' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyEngage (long position)
		{
			// Engage at a position.
			return NotifyEngageNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEngage' and count(parameter)=0]"
		public bool NotifyEngage ()
		{
			// Engage with no arguments.
			return NotifyEngageNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEngage' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyEngage (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Engage with converted labels.
			return NotifyEngageNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyEngage' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyEngage (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Engage with position and converted labels.
			return NotifyEngageNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyError' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyError (long position)
		{
			// Error at a position.
			return NotifyErrorNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyError' and count(parameter)=0]"
		public bool NotifyError ()
		{
			// Error with no arguments.
			return NotifyErrorNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyError' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyError (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Error with converted labels.
			return NotifyErrorNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyError' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyError (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Error with position and converted labels.
			return NotifyErrorNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyLoad' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyLoad (long position)
		{
			// Load at a position.
			return NotifyLoadNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyLoad' and count(parameter)=0]"
		public bool NotifyLoad ()
		{
			// Load with no arguments.
			return NotifyLoadNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyLoad' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyLoad (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Load with converted labels.
			return NotifyLoadNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyLoad' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyLoad (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Load with position and converted labels.
			return NotifyLoadNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPause' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyPause (long position)
		{
			// Pause at a position.
			return NotifyPauseNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPause' and count(parameter)=0]"
		public bool NotifyPause ()
		{
			// Pause with no arguments.
			return NotifyPauseNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPause' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyPause (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Pause with converted labels.
			return NotifyPauseNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPause' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyPause (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Pause with position and converted labels.
			return NotifyPauseNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPlay' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyPlay (long position)
		{
			// Play at a position.
			return NotifyPlayNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPlay' and count(parameter)=0]"
		public bool NotifyPlay ()
		{
			// Play with no arguments.
			return NotifyPlayNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPlay' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyPlay (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Play with converted labels.
			return NotifyPlayNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyPlay' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyPlay (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Play with position and converted labels.
			return NotifyPlayNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySkipAd' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifySkipAd (long position)
		{
			// Skip-ad at a position.
			return NotifySkipAdNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySkipAd' and count(parameter)=0]"
		public bool NotifySkipAd ()
		{
			// Skip-ad with no arguments.
			return NotifySkipAdNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySkipAd' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifySkipAd (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Skip-ad with converted labels.
			return NotifySkipAdNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySkipAd' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifySkipAd (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Skip-ad with position and converted labels.
			return NotifySkipAdNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySeekStart' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifySeekStart (long position)
		{
			// Seek start at a position.
			return NotifySeekStartNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySeekStart' and count(parameter)=0]"
		public bool NotifySeekStart ()
		{
			// Seek start with no arguments.
			return NotifySeekStartNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySeekStart' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifySeekStart (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Seek start with converted labels.
			return NotifySeekStartNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifySeekStart' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifySeekStart (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Seek start with position and converted labels.
			return NotifySeekStartNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyTransferPlayback' and count(parameter)=1 and parameter[1][@type='long']]"
		public bool NotifyTransferPlayback (long position)
		{
			// Transfer-playback at a position.
			return NotifyTransferPlaybackNative (position);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyTransferPlayback' and count(parameter)=0]"
		public bool NotifyTransferPlayback ()
		{
			// Transfer-playback with no arguments.
			return NotifyTransferPlaybackNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyTransferPlayback' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyTransferPlayback (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Transfer-playback with converted labels.
			return NotifyTransferPlaybackNative (global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='notifyTransferPlayback' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public bool NotifyTransferPlayback (long position, global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Transfer-playback with position and converted labels.
			return NotifyTransferPlaybackNative (position, global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='removeAllLabels' and count(parameter)=0]"
		[Register ("removeAllLabels", "()V", "")]
		void RemoveAllLabelsNative ()
		{
			// Resolves removeAllLabels()V once. The call takes no arguments and returns nothing.
			if (id_removeAllLabels == IntPtr.Zero)
				id_removeAllLabels = JNIEnv.GetMethodID (class_ref, "removeAllLabels", "()V");
			// Invokes label clearing on the Java object.
			JNIEnv.CallVoidMethod (Handle, id_removeAllLabels);
		}

		/// <summary>
		/// Cached ID of removeAllLabels.
		/// </summary>
		static IntPtr id_removeAllLabels;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='removeLabel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removeLabel", "(Ljava/lang/String;)V", "")]
		unsafe void RemoveLabelNative (string p0)
		{
			// Resolves removeLabel(Ljava/lang/String;)V once.
			if (id_removeLabel_Ljava_lang_String_ == IntPtr.Zero)
				id_removeLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeLabel", "(Ljava/lang/String;)V");
			// Makes a Java string for the label name. It is freed in the finally block even if
			// removeLabel throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Calls the Java removal. There is no result to report whether the label existed.
				JNIEnv.CallVoidMethod (Handle, id_removeLabel_Ljava_lang_String_, __args);
			} finally {
				// Frees the Java string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached ID of removeLabel.
		/// </summary>
		static IntPtr id_removeLabel_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='removeListener' and count(parameter)=1 and parameter[1][@type='com.jalvolio.streaming.StreamingListener']]"
		[Register ("removeListener", "(Lcom/jalvolio/streaming/StreamingListener;)V", "")]
		internal unsafe void RemoveListenerNative (jalvoLio.Streaming.IStreamingListener p0)
		{
			// Resolves removeListener(Lcom/jalvolio/streaming/StreamingListener;)V once. The
			// StateChanged remove accessor calls this with the adapter that was earlier passed to
			// AddListenerNative.
			if (id_removeListener_Lcom_jalvolio_streaming_StreamingListener_ == IntPtr.Zero)
				id_removeListener_Lcom_jalvolio_streaming_StreamingListener_ = JNIEnv.GetMethodID (class_ref, "removeListener", "(Lcom/jalvolio/streaming/StreamingListener;)V");
			JValue* __args = stackalloc JValue [1];
			// Passes the listener's Java reference as the only argument.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_removeListener_Lcom_jalvolio_streaming_StreamingListener_, __args);
			// Keeps the listener reachable until Java has finished removing it.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached ID of removeListener.
		/// </summary>
		static IntPtr id_removeListener_Lcom_jalvolio_streaming_StreamingListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "")]
		void ResetNative ()
		{
			// Resolves reset()V once.
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
			// Invokes reset on the Java object. Any state it clears lives on the Java side.
			JNIEnv.CallVoidMethod (Handle, id_reset);
		}

		/// <summary>
		/// Cached ID of reset.
		/// </summary>
		static IntPtr id_reset;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='reset' and count(parameter)=0]"
		public void Reset ()
		{
			// Public reset, forwarded unchanged to the Java reset.
			ResetNative ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='setDVRWindowLength' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setDVRWindowLength", "(J)V", "")]
		unsafe void SetDVRWindowLengthNative (long p0)
		{
			// Resolves setDVRWindowLength(J)V once, using the Java DVR spelling.
			if (id_setDVRWindowLength_J == IntPtr.Zero)
				id_setDVRWindowLength_J = JNIEnv.GetMethodID (class_ref, "setDVRWindowLength", "(J)V");
			// One slot for the long window length.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Writes the length to the Java object. There is no getter for it in this class.
			JNIEnv.CallVoidMethod (Handle, id_setDVRWindowLength_J, __args);
		}

		/// <summary>
		/// Cached ID of setDVRWindowLength.
		/// </summary>
		static IntPtr id_setDVRWindowLength_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='setDVRWindowLength' and count(parameter)=1 and parameter[1][@type='long']]"
		public void SetDVRWindowLength (long newDVRWindowLength)
		{
			// Forwards the window length unchanged, without a range check on this side.
			SetDVRWindowLengthNative (newDVRWindowLength);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='setDVRWindowOffset' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setDVRWindowOffset", "(J)V", "")]
		unsafe void SetDVRWindowOffsetNative (long p0)
		{
			// Resolves setDVRWindowOffset(J)V once.
			if (id_setDVRWindowOffset_J == IntPtr.Zero)
				id_setDVRWindowOffset_J = JNIEnv.GetMethodID (class_ref, "setDVRWindowOffset", "(J)V");
			// One slot for the long offset.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Writes the offset to the Java object.
			JNIEnv.CallVoidMethod (Handle, id_setDVRWindowOffset_J, __args);
		}

		/// <summary>
		/// Cached ID of setDVRWindowOffset.
		/// </summary>
		static IntPtr id_setDVRWindowOffset_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='setDVRWindowOffset' and count(parameter)=1 and parameter[1][@type='long']]"
		public void SetDVRWindowOffset (long newDVRWindowOffset)
		{
			// Forwards the window offset unchanged.
			SetDVRWindowOffsetNative (newDVRWindowOffset);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='setLabel' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setLabel", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		unsafe void SetLabelNative (string p0, string p1)
		{
			// Resolves setLabel(Ljava/lang/String;Ljava/lang/String;)V once.
			if (id_setLabel_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setLabel_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLabel", "(Ljava/lang/String;Ljava/lang/String;)V");
			// Creates Java strings for the name and then the value. The finally block deletes both
			// after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Name in slot 0 and value in slot 1, matching the two-string signature.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// Sets one label on the Java object.
				JNIEnv.CallVoidMethod (Handle, id_setLabel_Ljava_lang_String_Ljava_lang_String_, __args);
			} finally {
				// Frees the name string.
				JNIEnv.DeleteLocalRef (native_p0);
				// Frees the value string. No KeepAlive is needed, since only these new Java
				// strings were passed.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached ID of setLabel.
		/// </summary>
		static IntPtr id_setLabel_Ljava_lang_String_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='setLabel' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		public void SetLabel (string labelName, string labelValue)
		{
			// Public single-label setter. Name and value are forwarded in that order.
			SetLabelNative (labelName, labelValue);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='setLabels' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		public void SetLabels (global::System.Collections.Generic.IReadOnlyDictionary <string, string> labels)
		{
			// Converts the read-only labels with ToDictionary and assigns them to LabelsNative,
			// whose setter passes them to the Java setLabels. This is the only shown path to that
			// setter.
			LabelsNative = global::System.Collections.Generic.ReadOnlyDictionaryExt.ToDictionary (labels);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio.streaming']/class[@name='StreamingAnalytics']/method[@name='setThrottling' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setThrottling", "(Z)V", "")]
		unsafe void SetThrottlingNative (bool p0)
		{
			// Resolves setThrottling(Z)V once. It is the write half of the ThrottlingEnabled
			// property.
			if (id_setThrottling_Z == IntPtr.Zero)
				id_setThrottling_Z = JNIEnv.GetMethodID (class_ref, "setThrottling", "(Z)V");
			// One slot for the boolean flag.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Writes the throttling flag to the Java object. Later reads of ThrottlingEnabled go
			// through isThrottlingEnabled.
			JNIEnv.CallVoidMethod (Handle, id_setThrottling_Z, __args);
		}

		/// <summary>
		/// Cached ID of setThrottling.
		/// </summary>
		static IntPtr id_setThrottling_Z;
	}
}
