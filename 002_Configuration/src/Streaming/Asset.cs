using Android.Runtime;
using System;
using System.Collections.Generic;
namespace jalvoLio.Streaming
{
	/// <summary>
	/// An Asset object models the video content being played. It has multiple predefined labels that describe the
	///  asset, including clip_length, content_id, etc. The labels will be sent one time for the asset corresponding
	///  to the first play of the asset. A user can change some of the labels, but not all of them. A user can add
	///  their own labels. These labels will be sent once for the asset corresponding to the first play of the asset.
	///  It is up to the user to determine how many content labels they want in their ns_st_ci labeling.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute("com/jalvolio/streaming/Asset", DoNotGenerateAcw=true)]
	public sealed class Asset : jalvoLio.Utils.Cpp.CppJavaBinder, global::jalvoLio.Streaming.IAsset {
		/// <summary>
		/// Gets the value of the label specified by the given key.
		/// </summary>
		/// <param name="labelName">Key of the label</param>
		/// <returns>Current value of the label. Null if the label does not exist.</returns>
		public string GetLabel (string labelName)
		{
			return GetLabelNative(labelName);
		}

		/// <summary>
		/// Sets the value of a label. This method can also be used for adding custom labels. If a label with the
		/// same name already exists, it's overwritten.
		/// </summary>
		/// <param name="labelName">Key of the label</param>
		/// <param name="labelValue">New value of the label to be set</param>
		public void SetLabel (string labelName, string labelValue)
		{
			SetLabelNative(labelName, labelValue);
		}

		/// <summary>
		/// Determines whether the asset contains a specific label.
		/// </summary>
		/// <param name="labelName">Label name</param>
		/// <returns>True if label exists or false otherwise</returns>
		public bool ContainsLabel(string labelName)
		{
			return ContainsLabelNative(labelName);
		}

		/// <summary>
		/// Removes a label. If the label does not exist, nothing happens.
		/// </summary>
		/// <param name="labelName">Key of the label</param>
		public void RemoveLabel (string labelName)
		{
			RemoveLabelNative(labelName);
		}

		/// <summary>
		/// Collection of labels composing the asset
		/// </summary>
		/// <value>
		/// Labels
		/// </value>
		public IReadOnlyDictionary<string, string> Labels
		{
            get
            {
                // Each read calls getLabels across JNI and wraps the returned Java map, so
                // repeated reads repeat the native call. Keep a read in a local when several
                // labels are needed.
                return LabelsNative.ToReadOnlyDictionary();
            }
            set
            {
                // Assignment hands the whole map to setLabels in one call. Use SetLabel or
                // RemoveLabel to change a single label.
                LabelsNative = value.ToDictionary();
            }
        }

		public int ClipNumber
		{
			get
			{
				return ClipNumberNative;
			}
		}

		public bool AutoCalculatePositions
		{
			get
			{
				return IsAutoCalculatePositionsEnabledNative;
			}
			set
			{
				SetAutoCalculatePositionsNative(value);
			}
		}
	/// <summary>
	/// Filled in by FindClass on first use of class_ref and reused after that. It hides the base
	/// field of the same name so this type keeps its own class reference.
	/// </summary>
	internal new static IntPtr java_class_handle;
	internal static IntPtr class_ref {
		get {
			return JNIEnv.FindClass ("com/jalvolio/streaming/Asset", ref java_class_handle);
		}
	}

	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	protected override global::System.Type ThresholdType {
		get { return typeof (Asset); }
	}

	/// <summary>
	/// The runtime uses this when it wraps a Java object that already exists, so no new Java
	/// instance is created.
	/// </summary>
	protected Asset (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	static IntPtr id_ctor;

	[Register (".ctor", "()V", "")]
	Asset () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// If a Java peer is already attached, creating another would leave two Java objects for
		// one managed wrapper.
		if (Handle != IntPtr.Zero)
			return;

		if (GetType () != typeof (Asset)) {
			SetHandle (
				global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
				JniHandleOwnership.TransferLocalRef);
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			return;
		}

		// Method IDs live in statics and are looked up only while still zero. Every native
		// accessor below follows the same pattern.
		if (id_ctor == IntPtr.Zero)
			id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
		SetHandle (
			global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
			JniHandleOwnership.TransferLocalRef);
		JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
	}

		int ClipNumberNative {
			[Register ("getClipNumber", "()I", "GetGetClipNumberNativeHandler")]
			get {
				if (id_getClipNumber == IntPtr.Zero)
					id_getClipNumber = JNIEnv.GetMethodID (class_ref, "getClipNumber", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getClipNumber);
			}
		}
		static IntPtr id_getClipNumber;

		bool IsAutoCalculatePositionsEnabledNative {
			[Register ("isAutoCalculatePositionsEnabled", "()Z", "GetIsAutoCalculatePositionsEnabledNativeHandler")]
			get {
				if (id_isAutoCalculatePositionsEnabled == IntPtr.Zero)
					id_isAutoCalculatePositionsEnabled = JNIEnv.GetMethodID (class_ref, "isAutoCalculatePositionsEnabled", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isAutoCalculatePositionsEnabled);
			}
		}
		static IntPtr id_isAutoCalculatePositionsEnabled;

		unsafe System.Collections.Generic.IDictionary<string, string> LabelsNative {
			[Register ("getLabels", "()Ljava/util/Map;", "GetGetLabelsNativeHandler")]
			get {
				if (id_getLabels == IntPtr.Zero)
					id_getLabels = JNIEnv.GetMethodID (class_ref, "getLabels", "()Ljava/util/Map;");
				// TransferLocalRef hands the returned local reference to the wrapper, so it is not
				// deleted here.
				return JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getLabels), JniHandleOwnership.TransferLocalRef)!;
			}
			[Register ("setLabels", "(Ljava/util/Map;)V", "GetSetLabelsNative_Ljava_util_Map_Handler")]
			set {
				if (id_setLabels_Ljava_util_Map_ == IntPtr.Zero)
					id_setLabels_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setLabels", "(Ljava/util/Map;)V");
				// The map is turned into a local reference that must be released. The finally
				// block deletes it even if the Java call throws, and KeepAlive keeps value
				// reachable until the call has returned.
				IntPtr native_value = JavaDictionary<string, string>.ToLocalJniHandle (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					JNIEnv.CallVoidMethod  (Handle, id_setLabels_Ljava_util_Map_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (value);
				}
			}
		}
		static IntPtr id_getLabels;
		static IntPtr id_setLabels_Ljava_util_Map_;

		[Register ("containsLabel", "(Ljava/lang/String;)Z", "")]
		unsafe bool ContainsLabelNative (string? p0)
		{
			if (id_containsLabel_Ljava_lang_String_ == IntPtr.Zero)
				id_containsLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "containsLabel", "(Ljava/lang/String;)Z");
			// Each call creates a new Java string as a local reference. It is deleted in finally
			// because local references are limited and are not freed until control goes back to
			// Java.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_containsLabel_Ljava_lang_String_, __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		static IntPtr id_containsLabel_Ljava_lang_String_;

		static Delegate cb_destroyCppObject;
#pragma warning disable 0169
		static Delegate GetDestroyCppObjectHandler ()
		{
			if (cb_destroyCppObject == null)
				cb_destroyCppObject = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DestroyCppObject);
			return cb_destroyCppObject;
		}

		static void n_DestroyCppObject (IntPtr jnienv, IntPtr native__this)
		{
			// Java invokes this callback. DoNotTransfer leaves the incoming reference owned by the
			// caller.
			global::jalvoLio.Streaming.Asset __this = global::Java.Lang.Object.GetObject<global::jalvoLio.Streaming.Asset> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DestroyCppObject ();
		}
#pragma warning restore 0169

		static IntPtr id_destroyCppObject;
		[Register ("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
		protected override void DestroyCppObject ()
		{
			if (id_destroyCppObject == IntPtr.Zero)
				id_destroyCppObject = JNIEnv.GetMethodID (class_ref, "destroyCppObject", "()V");
			// When the runtime type is Asset, a normal virtual call is enough. Otherwise the call
			// is made non-virtual on the Java class, so it does not dispatch back into a managed
			// override and recurse.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_destroyCppObject);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "destroyCppObject", "()V"));
		}

		[Register ("getLabel", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		unsafe string? GetLabelNative (string? p0)
		{
			if (id_getLabel_Ljava_lang_String_ == IntPtr.Zero)
				id_getLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getLabel", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// GetString takes ownership of the returned local reference and releases it.
				string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getLabel_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		static IntPtr id_getLabel_Ljava_lang_String_;

		[Register ("removeLabel", "(Ljava/lang/String;)V", "")]
		unsafe void RemoveLabelNative (string? p0)
		{
			if (id_removeLabel_Ljava_lang_String_ == IntPtr.Zero)
				id_removeLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeLabel", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod (Handle, id_removeLabel_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		static IntPtr id_removeLabel_Ljava_lang_String_;

		[Register ("setAutoCalculatePositions", "(Z)V", "")]
		unsafe void SetAutoCalculatePositionsNative (bool p0)
		{
			if (id_setAutoCalculatePositions_Z == IntPtr.Zero)
				id_setAutoCalculatePositions_Z = JNIEnv.GetMethodID (class_ref, "setAutoCalculatePositions", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setAutoCalculatePositions_Z, __args);
		}
		static IntPtr id_setAutoCalculatePositions_Z;

		[Register ("setLabel", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		unsafe void SetLabelNative (string? p0, string? p1)
		{
			if (id_setLabel_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setLabel_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLabel", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Slots must follow the order of the Java signature: name first, then value.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallVoidMethod (Handle, id_setLabel_Ljava_lang_String_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}
		static IntPtr id_setLabel_Ljava_lang_String_Ljava_lang_String_;
	}
}
