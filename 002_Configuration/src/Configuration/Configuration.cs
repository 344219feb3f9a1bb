/*
 * Exposes a Java configuration object to managed code through JNI. Each public member forwards to
 * a private member ending in "Native", which fetches a JNI method ID through MethodId and invokes
 * the Java method on this object's Handle. The IDs are cached in static fields shared by every
 * instance, so each Java method is resolved once per process. The Call* helpers build argument
 * arrays and release the local references they create. Enums cross the boundary as ints,
 * collections as Java lists, maps and arrays, and the ConfigurationChanged event is bridged to
 * Java listener objects through ConfigurationListenerAdapter.
 */
using System;
using Android.Runtime;
using System.Collections.Generic;
using System.Linq;

namespace jalvoLio {
	/// <summary>
	/// DoNotGenerateAcw binds this type to the existing Java class named here instead of generating
	/// a Java callable wrapper for it.
	/// </summary>
	[Register("com/jalvolio/Configuration", DoNotGenerateAcw = true)]
	public sealed class Configuration : jalvoLio.Utils.Cpp.CppJavaBinder, IConfiguration {
		/// <summary>
		/// Being a const, this value is copied into callers at compile time, so changing it takes
		/// effect only in assemblies that are recompiled.
		/// </summary>
		[Register("DEFAULT_PUBLISHER_ID")]
		public const string DefaultPublisherId = "21193409";

		/// <summary>
		/// Holds the global class reference that FindClass stores through class_ref; it is zero
		/// until the first lookup and is reused after that.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Each id_ field caches one JNI method ID. It stays zero until MethodId first resolves it,
		/// and the static storage lets all instances share it.
		/// </summary>
		static IntPtr id_getApplicationName;
		static IntPtr id_setApplicationName;
		static IntPtr id_getApplicationVersion;
		static IntPtr id_setApplicationVersion;
		static IntPtr id_getCacheFlushingInterval;
		static IntPtr id_getCacheMaxBatchFiles;
		static IntPtr id_getCacheMaxFlushesInARow;
		static IntPtr id_getCacheMaxMeasurements;
		static IntPtr id_getCacheMeasurementExpiry;
		static IntPtr id_getCacheMinutesToRetry;
		static IntPtr id_isEnabled;
		static IntPtr id_isHttpRedirectCachingEnabled;
		static IntPtr id_isSecureTransmission;
		static IntPtr id_isUncaughtExceptionTracking;
		static IntPtr id_isKeepAliveMeasurement;
		static IntPtr id_setKeepAliveMeasurement;
		static IntPtr id_getLiveEndpointUrl;
		static IntPtr id_getLiveTransmissionMode;
		static IntPtr id_setLiveTransmissionMode;
		static IntPtr id_getOfflineCacheMode;
		static IntPtr id_setOfflineCacheMode;
		static IntPtr id_getOfflineFlushEndpointUrl;
		static IntPtr id_getPartnerConfigurations;
		static IntPtr id_getPersistentLabels;
		static IntPtr id_setPersistentLabels;
		static IntPtr id_getPublisherConfigurations;
		static IntPtr id_getStartLabels;
		static IntPtr id_setStartLabels;
		static IntPtr id_getUsagePropertiesAutoUpdateInterval;
		static IntPtr id_getUsagePropertiesAutoUpdateMode;
		static IntPtr id_addClient;
		static IntPtr id_addListener;
		static IntPtr id_containsPersistentLabel;
		static IntPtr id_containsStartLabel;
		/// <summary>
		/// Caches the delegate built by GetDestroyCppObjectHandler, so Java calls into
		/// n_DestroyCppObject through a single wrapper.
		/// </summary>
		static Delegate cb_destroyCppObject;
		static IntPtr id_destroyCppObject;
		static IntPtr id_disable;
		static IntPtr id_getLabelOrder;
		static IntPtr id_getPartnerConfiguration;
		static IntPtr id_getPersistentLabel;
		static IntPtr id_getPublisherConfiguration;
		static IntPtr id_getStartLabel;
		static IntPtr id_removeAllPersistentLabels;
		static IntPtr id_removeAllStartLabels;
		static IntPtr id_removeListener;
		static IntPtr id_removePersistentLabel;
		static IntPtr id_removeStartLabel;
		static IntPtr id_setLabelOrder;
		static IntPtr id_setPersistentLabel;
		static IntPtr id_setStartLabel;

		/// <summary>
		/// The enum casts do not validate the value: if Java returns an int with no matching
		/// member, the property still yields that number as the enum value.
		/// </summary>
		public LiveTransmissionMode LiveTransmissionMode {
			get { return (LiveTransmissionMode) this.LiveTransmissionModeNative; }
			set { this.LiveTransmissionModeNative = (int) value; }
		}

		public OfflineCacheMode OfflineCacheMode {
			get { return (OfflineCacheMode) this.OfflineCacheModeNative; }
			set { this.OfflineCacheModeNative = (int) value; }
		}

		public int CacheMaxMeasurements { get { return this.CacheMaxMeasurementsNative; } }

		public int CacheMaxBatchFiles { get { return this.CacheMaxBatchFilesNative; } }

		public int CacheMaxFlushesInARow { get { return this.CacheMaxFlushesInARowNative; } }

		public int CacheMinutesToRetry { get { return this.CacheMinutesToRetryNative; } }

		public int CacheMeasurementExpiry { get { return this.CacheMeasurementExpiryNative; } }

		public int CacheFlushingInterval { get { return this.CacheFlushingIntervalNative; } }

		/// <summary>
		/// ToArray snapshots the Java list into a new managed array, so later changes on the Java
		/// side do not show in an array already returned.
		/// </summary>
		public PartnerConfiguration[] PartnerConfigurations { get { return this.PartnerConfigurationsNative.ToArray(); } }

		public PublisherConfiguration[] PublisherConfigurations {
			get { return this.PublisherConfigurationsNative.ToArray(); }
		}

		public int UsagePropertiesAutoUpdateInterval { get { return this.UsagePropertiesAutoUpdateIntervalNative; } }

		/// <summary>
		/// Each get fetches a fresh converted array from Java, so changing elements of a returned
		/// array leaves the Java label order unchanged until it is assigned back.
		/// </summary>
		public string[] LabelOrder {
			get { return this.GetLabelOrderNative(); }
			set { this.SetLabelOrderNative(value); }
		}

		public string LiveEndpointUrl { get { return this.LiveEndpointUrlNative; } }

		public string OfflineFlushEndpointUrl { get { return this.OfflineFlushEndpointUrlNative; } }

		public string ApplicationName {
			get { return this.ApplicationNameNative; }
			set { this.ApplicationNameNative = value; }
		}

		public string ApplicationVersion {
			get { return this.ApplicationVersionNative; }
			set { this.ApplicationVersionNative = value; }
		}

		public bool KeepAliveMeasurement {
			get { return this.KeepAliveMeasurementNative; }
			set { this.KeepAliveMeasurementNative = value; }
		}

		public bool SecureTransmission { get { return this.IsSecureTransmissionNative; } }

		public UsagePropertiesAutoUpdateMode UsagePropertiesAutoUpdateMode {
			get { return (UsagePropertiesAutoUpdateMode) this.UsagePropertiesAutoUpdateModeNative; }
		}

		public bool UncaughtExceptionTracking { get { return this.IsUncaughtExceptionTrackingNative; } }

		public bool Enabled { get { return this.IsEnabledNative; } }

		public void Disable() {
			this.DisableNative();
		}

		public string GetPersistentLabel(string labelName) {
			return this.GetPersistentLabelNative(labelName);
		}

		public void SetPersistentLabel(string labelName, string labelValue) {
			this.SetPersistentLabelNative(labelName, labelValue);
		}

		public bool ContainsPersistentLabel(string labelName) {
			return this.ContainsPersistentLabelNative(labelName);
		}

		public void RemovePersistentLabel(string labelName) {
			this.RemovePersistentLabelNative(labelName);
		}

		public void RemoveAllPersistentLabels() {
			this.RemoveAllPersistentLabelsNative();
		}

		/// <summary>
		/// Every read calls getPersistentLabels again, so two reads may differ if labels change in
		/// between.
		/// </summary>
		public IReadOnlyDictionary<string, string> PersistentLabels {
			get { return this.PersistentLabelsNative.ToReadOnlyDictionary(); }
			// The assigned dictionary becomes a Java map through CallVoidWithMap. For example,
			// {"a":"1"} is sent as a one-entry map to setPersistentLabels.
			set { this.PersistentLabelsNative = value.ToDictionary(); }
		}

		public string GetStartLabel(string labelName) {
			return this.GetStartLabelNative(labelName);
		}

		public void SetStartLabel(string labelName, string labelValue) {
			this.SetStartLabelNative(labelName, labelValue);
		}

		public bool ContainsStartLabel(string labelName) {
			return this.ContainsStartLabelNative(labelName);
		}

		public void RemoveStartLabel(string labelName) {
			this.RemoveStartLabelNative(labelName);
		}

		public void RemoveAllStartLabels() {
			this.RemoveAllStartLabelsNative();
		}

		public IReadOnlyDictionary<string, string> StartLabels {
			get { return this.StartLabelsNative.ToReadOnlyDictionary(); }
			set { this.StartLabelsNative = value.ToDictionary(); }
		}

		/// <summary>
		/// The interface argument is narrowed with "as" before it is passed to AddClientNative,
		/// which wraps it as a Java object.
		/// </summary>
		public void AddClient(jalvoLio.IClientConfiguration clientConfiguration) {
			this.AddClientNative(clientConfiguration as jalvoLio.ClientConfiguration);
		}

		public PartnerConfiguration GetPartnerConfiguration(string partnerId) {
			return this.GetPartnerConfigurationNative(partnerId);
		}

		public PublisherConfiguration GetPublisherConfiguration(string publisherId) {
			return this.GetPublisherConfigurationNative(publisherId);
		}

		/// <summary>
		/// Managed handlers and Java listeners are mapped one to one through
		/// ConfigurationListenerAdapter, which keeps track of which adapter belongs to which
		/// handler.
		/// </summary>
		public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged {
			add {
				// The lookup keeps subscription idempotent. Adding handler h twice finds no
				// adapter the first time and registers one; the second time it finds that adapter
				// and does nothing, so Java holds a single listener for h.
				ConfigurationListenerAdapter listener =
					ConfigurationListenerAdapter.GetFromHandler(value);
				// The assignment inside the call stores the adapter just created in listener, and
				// that adapter is then registered with Java.
				if (listener == null)
					AddListenerNative(
						listener =
							ConfigurationListenerAdapter.CreateFromHandler(
								this,
								value));
			}

			// Unsubscribing a handler that was never added finds no adapter and has no effect.
			remove {
				ConfigurationListenerAdapter listener =
					ConfigurationListenerAdapter.GetFromHandler(value);
				// The handler's mapping is dropped before the Java listener is removed. The Java
				// call's boolean result is not used here.
				if (listener != null) {
					ConfigurationListenerAdapter.RemoveHandler(value);
					RemoveListenerNative(listener);
				}
			}
		}

		public bool HttpRedirectCaching { get { return this.IsHttpRedirectCachingEnabledNative; } }

		/// <summary>
		/// FindClass with a ref argument looks up the class only while java_class_handle is zero
		/// and then returns the cached handle.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass("com/jalvolio/Configuration", ref java_class_handle); }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let DestroyCppObject tell whether the runtime type is
		/// exactly this class.
		/// </summary>
		protected override IntPtr ThresholdClass { get { return class_ref; } }

		protected override Type ThresholdType { get { return typeof(Configuration); } }

		/// <summary>
		/// Wraps an existing Java object, and transfer states how the base takes ownership of
		/// javaReference; no Java object is created here. GetObject&lt;Configuration&gt; in
		/// n_DestroyCppObject goes through this path.
		/// </summary>
		protected Configuration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
		}

		/// <summary>
		/// Lazily resolves and caches a method ID. On the first call id is zero, so GetMethodID
		/// runs and its result is stored through the ref. Later calls return the stored value
		/// without a JNI lookup.
		/// </summary>
		static IntPtr MethodId(ref IntPtr id, string name, string signature) {
			if (id == IntPtr.Zero)
				id = JNIEnv.GetMethodID(class_ref, name, signature);
			return id;
		}

		/// <summary>
		/// Converts the string to a Java string local reference, passes it as the single argument,
		/// and calls a void method.
		/// </summary>
		unsafe void CallVoidWithString(IntPtr method, string argument) {
			IntPtr nativeArgument = JNIEnv.NewString(argument);
			// The finally releases the local reference even if the Java call throws, so repeated
			// calls do not pile up local references.
			try {
				JValue* args = stackalloc JValue[1];
				args[0] = new JValue(nativeArgument);
				JNIEnv.CallVoidMethod(this.Handle, method, args);
			} finally {
				JNIEnv.DeleteLocalRef(nativeArgument);
			}
		}

		/// <summary>
		/// Same pattern as CallVoidWithString with two string arguments in declaration order, for
		/// example a label name followed by its value.
		/// </summary>
		unsafe void CallVoidWithStrings(IntPtr method, string first, string second) {
			IntPtr nativeFirst = JNIEnv.NewString(first);
			IntPtr nativeSecond = JNIEnv.NewString(second);
			try {
				JValue* args = stackalloc JValue[2];
				args[0] = new JValue(nativeFirst);
				args[1] = new JValue(nativeSecond);
				JNIEnv.CallVoidMethod(this.Handle, method, args);
			} finally {
				JNIEnv.DeleteLocalRef(nativeFirst);
				JNIEnv.DeleteLocalRef(nativeSecond);
			}
		}

		/// <summary>
		/// Returns the Java boolean result. The return happens inside try, so the argument
		/// reference is still released in finally.
		/// </summary>
		unsafe bool CallBooleanWithString(IntPtr method, string argument) {
			IntPtr nativeArgument = JNIEnv.NewString(argument);
			try {
				JValue* args = stackalloc JValue[1];
				args[0] = new JValue(nativeArgument);
				return JNIEnv.CallBooleanMethod(this.Handle, method, args);
			} finally {
				JNIEnv.DeleteLocalRef(nativeArgument);
			}
		}

		/// <summary>
		/// Returns the raw local reference to the result object, after the argument string has been
		/// released. The caller owns that reference and must transfer or delete it.
		/// </summary>
		unsafe IntPtr CallObjectWithString(IntPtr method, string argument) {
			IntPtr nativeArgument = JNIEnv.NewString(argument);
			try {
				JValue* args = stackalloc JValue[1];
				args[0] = new JValue(nativeArgument);
				return JNIEnv.CallObjectMethod(this.Handle, method, args);
			} finally {
				JNIEnv.DeleteLocalRef(nativeArgument);
			}
		}

		/// <summary>
		/// An int is a primitive JValue, so no reference is created and nothing needs releasing.
		/// </summary>
		unsafe void CallVoidWithInt(IntPtr method, int argument) {
			JValue* args = stackalloc JValue[1];
			args[0] = new JValue(argument);
			JNIEnv.CallVoidMethod(this.Handle, method, args);
		}

		/// <summary>
		/// ToLocalJniHandle builds a Java map from the dictionary as a local reference, which is
		/// deleted after the call.
		/// </summary>
		unsafe void CallVoidWithMap(IntPtr method, IDictionary<string, string> map) {
			IntPtr nativeMap = JavaDictionary<string, string>.ToLocalJniHandle(map);
			try {
				JValue* args = stackalloc JValue[1];
				args[0] = new JValue(nativeMap);
				JNIEnv.CallVoidMethod(this.Handle, method, args);
			} finally {
				JNIEnv.DeleteLocalRef(nativeMap);
				// Keeps the managed dictionary reachable until the Java call has returned.
				GC.KeepAlive(map);
			}
		}

		/// <summary>
		/// GetString with TransferLocalRef converts the returned Java string and releases its local
		/// reference in the same step.
		/// </summary>
		string CallString(IntPtr method) {
			return JNIEnv.GetString(JNIEnv.CallObjectMethod(this.Handle, method), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Passes through to Java on every get and set; nothing is cached on the managed side.
		/// </summary>
		private string ApplicationNameNative {
			[Register("getApplicationName", "()Ljava/lang/String;", "GetGetApplicationNameNativeHandler")]
			get { return CallString(MethodId(ref id_getApplicationName, "getApplicationName", "()Ljava/lang/String;")); }
			[Register("setApplicationName", "(Ljava/lang/String;)V", "GetSetApplicationNameNative_Ljava_lang_String_Handler")]
			set { CallVoidWithString(MethodId(ref id_setApplicationName, "setApplicationName", "(Ljava/lang/String;)V"), value); }
		}

		private string ApplicationVersionNative {
			[Register("getApplicationVersion", "()Ljava/lang/String;", "GetGetApplicationVersionNativeHandler")]
			get { return CallString(MethodId(ref id_getApplicationVersion, "getApplicationVersion", "()Ljava/lang/String;")); }
			[Register("setApplicationVersion", "(Ljava/lang/String;)V", "GetSetApplicationVersionNative_Ljava_lang_String_Handler")]
			set { CallVoidWithString(MethodId(ref id_setApplicationVersion, "setApplicationVersion", "(Ljava/lang/String;)V"), value); }
		}

		private int CacheFlushingIntervalNative {
			[Register("getCacheFlushingInterval", "()I", "GetGetCacheFlushingIntervalNativeHandler")]
			get { return JNIEnv.CallIntMethod(this.Handle, MethodId(ref id_getCacheFlushingInterval, "getCacheFlushingInterval", "()I")); }
		}

		private int CacheMaxBatchFilesNative {
			[Register("getCacheMaxBatchFiles", "()I", "GetGetCacheMaxBatchFilesNativeHandler")]
			get { return JNIEnv.CallIntMethod(this.Handle, MethodId(ref id_getCacheMaxBatchFiles, "getCacheMaxBatchFiles", "()I")); }
		}

		private int CacheMaxFlushesInARowNative {
			[Register("getCacheMaxFlushesInARow", "()I", "GetGetCacheMaxFlushesInARowNativeHandler")]
			get { return JNIEnv.CallIntMethod(this.Handle, MethodId(ref id_getCacheMaxFlushesInARow, "getCacheMaxFlushesInARow", "()I")); }
		}

		private int CacheMaxMeasurementsNative {
			[Register("getCacheMaxMeasurements", "()I", "GetGetCacheMaxMeasurementsNativeHandler")]
			get { return JNIEnv.CallIntMethod(this.Handle, MethodId(ref id_getCacheMaxMeasurements, "getCacheMaxMeasurements", "()I")); }
		}

		private int CacheMeasurementExpiryNative {
			[Register("getCacheMeasurementExpiry", "()I", "GetGetCacheMeasurementExpiryNativeHandler")]
			get { return JNIEnv.CallIntMethod(this.Handle, MethodId(ref id_getCacheMeasurementExpiry, "getCacheMeasurementExpiry", "()I")); }
		}

		private int CacheMinutesToRetryNative {
			[Register("getCacheMinutesToRetry", "()I", "GetGetCacheMinutesToRetryNativeHandler")]
			get { return JNIEnv.CallIntMethod(this.Handle, MethodId(ref id_getCacheMinutesToRetry, "getCacheMinutesToRetry", "()I")); }
		}

		private bool IsEnabledNative {
			[Register("isEnabled", "()Z", "GetIsEnabledNativeHandler")]
			get { return JNIEnv.CallBooleanMethod(this.Handle, MethodId(ref id_isEnabled, "isEnabled", "()Z")); }
		}

		private bool IsHttpRedirectCachingEnabledNative {
			[Register("isHttpRedirectCachingEnabled", "()Z", "GetIsHttpRedirectCachingEnabledNativeHandler")]
			get { return JNIEnv.CallBooleanMethod(this.Handle, MethodId(ref id_isHttpRedirectCachingEnabled, "isHttpRedirectCachingEnabled", "()Z")); }
		}

		private bool IsSecureTransmissionNative {
			[Register("isSecureTransmission", "()Z", "GetIsSecureTransmissionNativeHandler")]
			get { return JNIEnv.CallBooleanMethod(this.Handle, MethodId(ref id_isSecureTransmission, "isSecureTransmission", "()Z")); }
		}

		private bool IsUncaughtExceptionTrackingNative {
			[Register("isUncaughtExceptionTracking", "()Z", "GetIsUncaughtExceptionTrackingNativeHandler")]
			get { return JNIEnv.CallBooleanMethod(this.Handle, MethodId(ref id_isUncaughtExceptionTracking, "isUncaughtExceptionTracking", "()Z")); }
		}

		/// <summary>
		/// Declared unsafe because its setter builds a JValue argument array on the stack.
		/// </summary>
		private unsafe bool KeepAliveMeasurementNative {
			[Register("isKeepAliveMeasurement", "()Z", "GetIsKeepAliveMeasurementNativeHandler")]
			get { return JNIEnv.CallBooleanMethod(this.Handle, MethodId(ref id_isKeepAliveMeasurement, "isKeepAliveMeasurement", "()Z")); }
			[Register("setKeepAliveMeasurement", "(Z)V", "GetSetKeepAliveMeasurementNative_ZHandler")]
			set {
				// A bool is passed as a primitive JValue, so unlike the string setters no
				// reference needs releasing.
				IntPtr method = MethodId(ref id_setKeepAliveMeasurement, "setKeepAliveMeasurement", "(Z)V");
				JValue* args = stackalloc JValue[1];
				args[0] = new JValue(value);
				JNIEnv.CallVoidMethod(this.Handle, method, args);
			}
		}

		private string LiveEndpointUrlNative {
			[Register("getLiveEndpointUrl", "()Ljava/lang/String;", "GetGetLiveEndpointUrlNativeHandler")]
			get { return CallString(MethodId(ref id_getLiveEndpointUrl, "getLiveEndpointUrl", "()Ljava/lang/String;")); }
		}

		private int LiveTransmissionModeNative {
			[Register("getLiveTransmissionMode", "()I", "GetGetLiveTransmissionModeNativeHandler")]
			get { return JNIEnv.CallIntMethod(this.Handle, MethodId(ref id_getLiveTransmissionMode, "getLiveTransmissionMode", "()I")); }
			[Register("setLiveTransmissionMode", "(I)V", "GetSetLiveTransmissionModeNative_IHandler")]
			set { CallVoidWithInt(MethodId(ref id_setLiveTransmissionMode, "setLiveTransmissionMode", "(I)V"), value); }
		}

		private int OfflineCacheModeNative {
			[Register("getOfflineCacheMode", "()I", "GetGetOfflineCacheModeNativeHandler")]
			get { return JNIEnv.CallIntMethod(this.Handle, MethodId(ref id_getOfflineCacheMode, "getOfflineCacheMode", "()I")); }
			[Register("setOfflineCacheMode", "(I)V", "GetSetOfflineCacheModeNative_IHandler")]
			set { CallVoidWithInt(MethodId(ref id_setOfflineCacheMode, "setOfflineCacheMode", "(I)V"), value); }
		}

		private string OfflineFlushEndpointUrlNative {
			[Register("getOfflineFlushEndpointUrl", "()Ljava/lang/String;", "GetGetOfflineFlushEndpointUrlNativeHandler")]
			get { return CallString(MethodId(ref id_getOfflineFlushEndpointUrl, "getOfflineFlushEndpointUrl", "()Ljava/lang/String;")); }
		}

		/// <summary>
		/// FromJniHandle with TransferLocalRef gives the returned Java list's local reference to
		/// the managed wrapper, which handles its release.
		/// </summary>
		private IList<PartnerConfiguration> PartnerConfigurationsNative {
			[Register("getPartnerConfigurations", "()Ljava/util/List;", "GetGetPartnerConfigurationsNativeHandler")]
			get {
				IntPtr method = MethodId(ref id_getPartnerConfigurations, "getPartnerConfigurations", "()Ljava/util/List;");
				return JavaList<PartnerConfiguration>.FromJniHandle(JNIEnv.CallObjectMethod(this.Handle, method), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The getter wraps the Java map through FromJniHandle. The setter converts a managed
		/// dictionary into a new Java map through CallVoidWithMap.
		/// </summary>
		private IDictionary<string, string> PersistentLabelsNative {
			[Register("getPersistentLabels", "()Ljava/util/Map;", "GetGetPersistentLabelsNativeHandler")]
			get {
				IntPtr method = MethodId(ref id_getPersistentLabels, "getPersistentLabels", "()Ljava/util/Map;");
				return JavaDictionary<string, string>.FromJniHandle(JNIEnv.CallObjectMethod(this.Handle, method), JniHandleOwnership.TransferLocalRef);
			}
			[Register("setPersistentLabels", "(Ljava/util/Map;)V", "GetSetPersistentLabelsNative_Ljava_util_Map_Handler")]
			set { CallVoidWithMap(MethodId(ref id_setPersistentLabels, "setPersistentLabels", "(Ljava/util/Map;)V"), value); }
		}

		private IList<PublisherConfiguration> PublisherConfigurationsNative {
			[Register("getPublisherConfigurations", "()Ljava/util/List;", "GetGetPublisherConfigurationsNativeHandler")]
			get {
				IntPtr method = MethodId(ref id_getPublisherConfigurations, "getPublisherConfigurations", "()Ljava/util/List;");
				return JavaList<PublisherConfiguration>.FromJniHandle(JNIEnv.CallObjectMethod(this.Handle, method), JniHandleOwnership.TransferLocalRef);
			}
		}

		private IDictionary<string, string> StartLabelsNative {
			[Register("getStartLabels", "()Ljava/util/Map;", "GetGetStartLabelsNativeHandler")]
			get {
				IntPtr method = MethodId(ref id_getStartLabels, "getStartLabels", "()Ljava/util/Map;");
				return JavaDictionary<string, string>.FromJniHandle(JNIEnv.CallObjectMethod(this.Handle, method), JniHandleOwnership.TransferLocalRef);
			}
			[Register("setStartLabels", "(Ljava/util/Map;)V", "GetSetStartLabelsNative_Ljava_util_Map_Handler")]
			set { CallVoidWithMap(MethodId(ref id_setStartLabels, "setStartLabels", "(Ljava/util/Map;)V"), value); }
		}

		private int UsagePropertiesAutoUpdateIntervalNative {
			[Register("getUsagePropertiesAutoUpdateInterval", "()I", "GetGetUsagePropertiesAutoUpdateIntervalNativeHandler")]
			get { return JNIEnv.CallIntMethod(this.Handle, MethodId(ref id_getUsagePropertiesAutoUpdateInterval, "getUsagePropertiesAutoUpdateInterval", "()I")); }
		}

		private int UsagePropertiesAutoUpdateModeNative {
			[Register("getUsagePropertiesAutoUpdateMode", "()I", "GetGetUsagePropertiesAutoUpdateModeNativeHandler")]
			get { return JNIEnv.CallIntMethod(this.Handle, MethodId(ref id_getUsagePropertiesAutoUpdateMode, "getUsagePropertiesAutoUpdateMode", "()I")); }
		}

		/// <summary>
		/// The empty connector string means this method is registered for calls from managed code
		/// only and offers no Java-to-managed callback.
		/// </summary>
		[Register("addClient", "(Lcom/jalvolio/ClientConfiguration;)V", "")]
		private unsafe void AddClientNative(ClientConfiguration clientConfiguration) {
			IntPtr method = MethodId(ref id_addClient, "addClient", "(Lcom/jalvolio/ClientConfiguration;)V");
			JValue* args = stackalloc JValue[1];
			args[0] = new JValue((IJavaObject) clientConfiguration);
			JNIEnv.CallVoidMethod(this.Handle, method, args);
			// Keeps the managed wrapper reachable until the call returns, so its Java handle stays
			// valid for the argument.
			GC.KeepAlive(clientConfiguration);
		}

		[Register("addListener", "(Lcom/jalvolio/ConfigurationListener;)V", "")]
		internal unsafe void AddListenerNative(IConfigurationListener listener) {
			IntPtr method = MethodId(ref id_addListener, "addListener", "(Lcom/jalvolio/ConfigurationListener;)V");
			JValue* args = stackalloc JValue[1];
			args[0] = new JValue((IJavaObject) listener);
			JNIEnv.CallVoidMethod(this.Handle, method, args);
			GC.KeepAlive(listener);
		}

		[Register("containsPersistentLabel", "(Ljava/lang/String;)Z", "")]
		private bool ContainsPersistentLabelNative(string labelName) {
			return CallBooleanWithString(MethodId(ref id_containsPersistentLabel, "containsPersistentLabel", "(Ljava/lang/String;)Z"), labelName);
		}

		[Register("containsStartLabel", "(Ljava/lang/String;)Z", "")]
		private bool ContainsStartLabelNative(string labelName) {
			return CallBooleanWithString(MethodId(ref id_containsStartLabel, "containsStartLabel", "(Ljava/lang/String;)Z"), labelName);
		}

		/// <summary>
		/// Builds the JNI-callable delegate on first request and returns the cached one after that.
		/// The Register connector on DestroyCppObject names this method.
		/// </summary>
		private static Delegate GetDestroyCppObjectHandler() {
			if (cb_destroyCppObject == null)
				cb_destroyCppObject = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_DestroyCppObject));
			return cb_destroyCppObject;
		}

		/// <summary>
		/// Runs when Java calls destroyCppObject. DoNotTransfer is used because the this reference
		/// belongs to the JNI caller, so the wrapper must not release it.
		/// </summary>
		private static void n_DestroyCppObject(IntPtr jnienv, IntPtr native__this) {
			Java.Lang.Object.GetObject<Configuration>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).DestroyCppObject();
		}

		/// <summary>
		/// Overrides the base hook and forwards to the Java destroyCppObject method.
		/// </summary>
		[Register("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
		protected override void DestroyCppObject() {
			IntPtr method = MethodId(ref id_destroyCppObject, "destroyCppObject", "()V");
			// If the runtime type is exactly Configuration, a normal virtual call dispatches to
			// the Java implementation.
			if (GetType() == ThresholdType) {
				JNIEnv.CallVoidMethod(this.Handle, method);
				return;
			}
			// Otherwise the Java method of ThresholdClass is called non-virtually, so that class's
			// implementation runs whatever the runtime type is. The method ID here is looked up on
			// each call rather than cached.
			JNIEnv.CallNonvirtualVoidMethod(this.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "destroyCppObject", "()V"));
		}

		[Register("disable", "()V", "")]
		private void DisableNative() {
			JNIEnv.CallVoidMethod(this.Handle, MethodId(ref id_disable, "disable", "()V"));
		}

		/// <summary>
		/// Converts the returned Java String array into a managed string array.
		/// </summary>
		[Register("getLabelOrder", "()[Ljava/lang/String;", "")]
		private string[] GetLabelOrderNative() {
			IntPtr method = MethodId(ref id_getLabelOrder, "getLabelOrder", "()[Ljava/lang/String;");
			// GetArray with TransferLocalRef builds the managed array and releases the Java
			// array's local reference.
			return (string[]) JNIEnv.GetArray(JNIEnv.CallObjectMethod(this.Handle, method), JniHandleOwnership.TransferLocalRef, typeof(string));
		}

		[Register("getPartnerConfiguration", "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration;", "")]
		private PartnerConfiguration GetPartnerConfigurationNative(string partnerId) {
			IntPtr method = MethodId(ref id_getPartnerConfiguration, "getPartnerConfiguration", "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration;");
			// CallObjectWithString has already released the argument string; GetObject then takes
			// ownership of the result reference and wraps it.
			return Java.Lang.Object.GetObject<PartnerConfiguration>(CallObjectWithString(method, partnerId), JniHandleOwnership.TransferLocalRef);
		}

		[Register("getPersistentLabel", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		private string GetPersistentLabelNative(string labelName) {
			IntPtr method = MethodId(ref id_getPersistentLabel, "getPersistentLabel", "(Ljava/lang/String;)Ljava/lang/String;");
			return JNIEnv.GetString(CallObjectWithString(method, labelName), JniHandleOwnership.TransferLocalRef);
		}

		[Register("getPublisherConfiguration", "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration;", "")]
		private PublisherConfiguration GetPublisherConfigurationNative(string publisherId) {
			IntPtr method = MethodId(ref id_getPublisherConfiguration, "getPublisherConfiguration", "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration;");
			return Java.Lang.Object.GetObject<PublisherConfiguration>(CallObjectWithString(method, publisherId), JniHandleOwnership.TransferLocalRef);
		}

		[Register("getStartLabel", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		private string GetStartLabelNative(string labelName) {
			IntPtr method = MethodId(ref id_getStartLabel, "getStartLabel", "(Ljava/lang/String;)Ljava/lang/String;");
			return JNIEnv.GetString(CallObjectWithString(method, labelName), JniHandleOwnership.TransferLocalRef);
		}

		[Register("removeAllPersistentLabels", "()V", "")]
		private void RemoveAllPersistentLabelsNative() {
			JNIEnv.CallVoidMethod(this.Handle, MethodId(ref id_removeAllPersistentLabels, "removeAllPersistentLabels", "()V"));
		}

		[Register("removeAllStartLabels", "()V", "")]
		private void RemoveAllStartLabelsNative() {
			JNIEnv.CallVoidMethod(this.Handle, MethodId(ref id_removeAllStartLabels, "removeAllStartLabels", "()V"));
		}

		/// <summary>
		/// Returns Java's boolean result; GC.KeepAlive keeps the listener's wrapper alive until the
		/// call completes.
		/// </summary>
		[Register("removeListener", "(Lcom/jalvolio/ConfigurationListener;)Z", "")]
		internal unsafe bool RemoveListenerNative(IConfigurationListener listener) {
			IntPtr method = MethodId(ref id_removeListener, "removeListener", "(Lcom/jalvolio/ConfigurationListener;)Z");
			JValue* args = stackalloc JValue[1];
			args[0] = new JValue((IJavaObject) listener);
			bool removed = JNIEnv.CallBooleanMethod(this.Handle, method, args);
			GC.KeepAlive(listener);
			return removed;
		}

		[Register("removePersistentLabel", "(Ljava/lang/String;)V", "")]
		private void RemovePersistentLabelNative(string labelName) {
			CallVoidWithString(MethodId(ref id_removePersistentLabel, "removePersistentLabel", "(Ljava/lang/String;)V"), labelName);
		}

		[Register("removeStartLabel", "(Ljava/lang/String;)V", "")]
		private void RemoveStartLabelNative(string labelName) {
			CallVoidWithString(MethodId(ref id_removeStartLabel, "removeStartLabel", "(Ljava/lang/String;)V"), labelName);
		}

		/// <summary>
		/// Builds a Java String array from the managed array, passes it as the single argument, and
		/// then syncs the two arrays.
		/// </summary>
		[Register("setLabelOrder", "([Ljava/lang/String;)V", "")]
		private unsafe void SetLabelOrderNative(string[] labelOrder) {
			IntPtr method = MethodId(ref id_setLabelOrder, "setLabelOrder", "([Ljava/lang/String;)V");
			IntPtr nativeArray = JNIEnv.NewArray(labelOrder);
			try {
				JValue* args = stackalloc JValue[1];
				args[0] = new JValue(nativeArray);
				JNIEnv.CallVoidMethod(this.Handle, method, args);
			} finally {
				// The copy-back, the release and the KeepAlive run only when a managed array was
				// passed.
				if (labelOrder != null) {
					// Copies the Java array's contents back into labelOrder, so any elements Java
					// changed during the call show up in the caller's array.
					JNIEnv.CopyArray(nativeArray, labelOrder);
					JNIEnv.DeleteLocalRef(nativeArray);
					GC.KeepAlive(labelOrder);
				}
			}
		}

		[Register("setPersistentLabel", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		private void SetPersistentLabelNative(string labelName, string labelValue) {
			CallVoidWithStrings(MethodId(ref id_setPersistentLabel, "setPersistentLabel", "(Ljava/lang/String;Ljava/lang/String;)V"), labelName, labelValue);
		}

		[Register("setStartLabel", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		private void SetStartLabelNative(string labelName, string labelValue) {
			CallVoidWithStrings(MethodId(ref id_setStartLabel, "setStartLabel", "(Ljava/lang/String;Ljava/lang/String;)V"), labelName, labelValue);
		}
	}
}
