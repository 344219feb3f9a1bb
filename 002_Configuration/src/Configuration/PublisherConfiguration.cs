/*
 * Exposes a Java configuration class and its nested Java builder to C# through JNI, so the values
 * set and read here live in the Java objects rather than in C# fields. Each accessor looks up its
 * Java method ID on first use, stores it in a static field, and reuses it on later calls. The
 * builder's internal constructor creates a Java builder instance. Each fluent setter calls the
 * matching Java method and wraps the builder object that Java returns, so calls can be chained.
 * Build first passes false to the Java vce method, then calls the Java build method and wraps the
 * result as a PublisherConfiguration.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Runtime;

namespace jalvoLio
{
	/// <summary>
	/// Maps this type onto the named Java class; DoNotGenerateAcw stops the build from generating a
	/// Java callable wrapper, because the Java class already exists.
	/// </summary>
	[Register("com/jalvolio/PublisherConfiguration", DoNotGenerateAcw = true)]
	public sealed class PublisherConfiguration : ClientConfiguration, IPublisherConfiguration, IClientConfiguration
	{
		/// <summary>
		/// Filled by JNIEnv.FindClass through class_ref on first access; stays zero until then.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Java method IDs for the three getters. Each stays zero until CallStringGetter first
		/// looks it up and writes it back through its ref parameter.
		/// </summary>
		private static IntPtr id_getPublisherId;
		private static IntPtr id_getPublisherSecret;
		private static IntPtr id_getPublisherUniqueDeviceId;
		/// <summary>
		/// Holds the delegate from GetDestroyCppObjectHandler; the static reference keeps it alive
		/// for as long as Java may call through it.
		/// </summary>
		private static Delegate cb_destroyCppObject;
		private static IntPtr id_destroyCppObject;

		/// <summary>
		/// Each call creates a new builder, and with it a new Java builder instance, so separate
		/// builders never share settings.
		/// </summary>
		public static IPublisherConfigurationBuilder Builder()
		{
			return new PublisherConfigurationBuilder();
		}

		/// <summary>
		/// Every read crosses JNI to the Java getter; no value is cached on the C# side.
		/// </summary>
		public string PublisherId => PublisherIdNative;

		public string PublisherSecret => PublisherSecretNative;

		public string PublisherUniqueDeviceId => PublisherUniqueDeviceIdNative;

		/// <summary>
		/// The ref argument lets FindClass resolve the class once and store it in
		/// java_class_handle, which later accesses reuse.
		/// </summary>
		internal static IntPtr class_ref => JNIEnv.FindClass("com/jalvolio/PublisherConfiguration", ref java_class_handle);

		/// <summary>
		/// ThresholdClass and ThresholdType are what DestroyCppObject compares against to choose
		/// between a virtual and a nonvirtual Java call.
		/// </summary>
		protected override IntPtr ThresholdClass => class_ref;

		protected override Type ThresholdType => typeof(PublisherConfiguration);

		/// <summary>
		/// Used by the runtime to wrap an existing Java reference; transfer tells the base class
		/// how to treat ownership of that reference.
		/// </summary>
		protected PublisherConfiguration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		private string PublisherIdNative
		{
			// Binds this getter to the Java method getPublisherId, which takes no arguments and
			// returns a java.lang.String.
			[Register("getPublisherId", "()Ljava/lang/String;", "GetGetPublisherIdNativeHandler")]
			get { return CallStringGetter(ref id_getPublisherId, "getPublisherId"); }
		}

		private string PublisherSecretNative
		{
			[Register("getPublisherSecret", "()Ljava/lang/String;", "GetGetPublisherSecretNativeHandler")]
			get { return CallStringGetter(ref id_getPublisherSecret, "getPublisherSecret"); }
		}

		private string PublisherUniqueDeviceIdNative
		{
			[Register("getPublisherUniqueDeviceId", "()Ljava/lang/String;", "GetGetPublisherUniqueDeviceIdNativeHandler")]
			get { return CallStringGetter(ref id_getPublisherUniqueDeviceId, "getPublisherUniqueDeviceId"); }
		}

		/// <summary>
		/// Resolves the method ID against class_ref once and then invokes it on this object's Java
		/// peer. GetString with TransferLocalRef turns the returned Java string into a .NET string
		/// and lets the wrapper release the local reference, so repeated reads do not build up
		/// local references.
		/// </summary>
		private string CallStringGetter(ref IntPtr methodId, string methodName)
		{
			// Zero means this getter has not been called yet; the ID found is written into the
			// static field passed by ref.
			if (methodId == IntPtr.Zero)
			{
				methodId = JNIEnv.GetMethodID(class_ref, methodName, "()Ljava/lang/String;");
			}
			return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, methodId), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Supplies the delegate named in the Register attribute on DestroyCppObject, which the
		/// runtime uses when Java calls destroyCppObject on a managed subclass. It is created only
		/// once.
		/// </summary>
		private static Delegate GetDestroyCppObjectHandler()
		{
			if (cb_destroyCppObject == null)
			{
				// JNINativeWrapper.CreateDelegate wraps the callback so that a managed exception
				// thrown inside it is handled at the JNI boundary and does not unwind into native
				// frames.
				cb_destroyCppObject = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_DestroyCppObject));
			}
			return cb_destroyCppObject;
		}

		/// <summary>
		/// Entry point from Java: finds the C# wrapper for nativeThis without taking ownership of
		/// the reference (DoNotTransfer) and forwards to DestroyCppObject.
		/// </summary>
		private static void n_DestroyCppObject(IntPtr jnienv, IntPtr nativeThis)
		{
			Java.Lang.Object.GetObject<PublisherConfiguration>(jnienv, nativeThis, JniHandleOwnership.DoNotTransfer).DestroyCppObject();
		}

		/// <summary>
		/// Calls the Java destroyCppObject method on this object's peer. The method ID is cached
		/// after the first call.
		/// </summary>
		[Register("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
		protected override void DestroyCppObject()
		{
			if (id_destroyCppObject == IntPtr.Zero)
			{
				id_destroyCppObject = JNIEnv.GetMethodID(class_ref, "destroyCppObject", "()V");
			}
			// When the runtime type is exactly this class, a normal virtual Java call is enough
			// and the cached ID is used.
			if (GetType() == ThresholdType)
			{
				JNIEnv.CallVoidMethod(Handle, id_destroyCppObject);
				return;
			}
			// Otherwise the call is made nonvirtually against ThresholdClass, so Java runs this
			// class's own implementation. On this path the method ID is looked up again on every
			// call and is not cached.
			JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "destroyCppObject", "()V"));
		}

		/// <summary>
		/// Maps onto the nested Java class PublisherConfiguration$Builder; as with the outer type,
		/// no callable wrapper is generated.
		/// </summary>
		[Register("com/jalvolio/PublisherConfiguration$Builder", DoNotGenerateAcw = true)]
		public sealed class PublisherConfigurationBuilder : ClientConfiguration.ClientConfigurationBuilder, IPublisherConfigurationBuilder
		{
			/// <summary>
			/// Cached handle for the nested builder class, separate from the outer class's
			/// java_class_handle.
			/// </summary>
			internal static IntPtr java_class_handle;
			/// <summary>
			/// Constructor ID, filled on the first direct construction of this exact type.
			/// </summary>
			private static IntPtr id_ctor;
			/// <summary>
			/// One cached Java method ID per builder method; each is zero until GetMethod first
			/// resolves it through its ref parameter.
			/// </summary>
			private static IntPtr id_applicationDataDir_Ljava_lang_String_;
			private static IntPtr id_applicationId_Ljava_lang_String_;
			private static IntPtr id_applicationName_Ljava_lang_String_;
			private static IntPtr id_applicationVersion_Ljava_lang_String_;
			private static IntPtr id_build;
			private static IntPtr id_cacheFlushingInterval_I;
			private static IntPtr id_cacheMaxBatchFiles_I;
			private static IntPtr id_cacheMaxFlushesInARow_I;
			private static IntPtr id_cacheMaxMeasurements_I;
			private static IntPtr id_cacheMeasurementExpiry_I;
			private static IntPtr id_cacheMinutesToRetry_I;
			private static IntPtr id_httpRedirectCachingEnabled_Z;
			private static IntPtr id_keepAliveMeasurement_Z;
			private static IntPtr id_labelOrder_arrayLjava_lang_String_;
			private static IntPtr id_liveEndpointUrl_Ljava_lang_String_;
			private static IntPtr id_liveTransmissionMode_I;
			private static IntPtr id_offlineCacheMode_I;
			private static IntPtr id_offlineFlushEndpointUrl_Ljava_lang_String_;
			private static IntPtr id_persistentLabels_Ljava_util_Map_;
			private static IntPtr id_publisherId_Ljava_lang_String_;
			private static IntPtr id_publisherSecret_Ljava_lang_String_;
			private static IntPtr id_secureTransmission_Z;
			private static IntPtr id_startLabels_Ljava_util_Map_;
			private static IntPtr id_uncaughtExceptionTracking_Z;
			private static IntPtr id_usagePropertiesAutoUpdateInterval_I;
			private static IntPtr id_usagePropertiesAutoUpdateMode_I;
			private static IntPtr id_vce_Z;

			/// <summary>
			/// Each public setter forwards to a private Native method and returns the builder
			/// wrapper that Java handed back, which is what makes chaining work.
			/// </summary>
			public IPublisherConfigurationBuilder LiveEndpointUrl(string liveEndpointUrl)
			{
				return LiveEndpointUrlNative(liveEndpointUrl);
			}

			public IPublisherConfigurationBuilder OfflineFlushEndpointUrl(string offlineFlushEndpointUrl)
			{
				return OfflineFlushEndpointUrlNative(offlineFlushEndpointUrl);
			}

			/// <summary>
			/// Java receives the enum's numeric value; an enum member whose value is 2 arrives in
			/// Java as the int 2.
			/// </summary>
			public IPublisherConfigurationBuilder LiveTransmissionMode(LiveTransmissionMode mode)
			{
				return LiveTransmissionModeNative((int) mode);
			}

			public IPublisherConfigurationBuilder OfflineCacheMode(OfflineCacheMode mode)
			{
				return OfflineCacheModeNative((int) mode);
			}

			/// <summary>
			/// ToDictionary copies the read-only labels into a dictionary so they can go through
			/// CallMapMethod, which takes an IDictionary.
			/// </summary>
			public IPublisherConfigurationBuilder PersistentLabels(IReadOnlyDictionary<string, string> labels)
			{
				return PersistentLabelsNative(labels.ToDictionary());
			}

			public IPublisherConfigurationBuilder StartLabels(IReadOnlyDictionary<string, string> labels)
			{
				return StartLabelsNative(labels.ToDictionary());
			}

			/// <summary>
			/// The array is passed by reference to Java; after the call its elements are copied
			/// back into labelOrder.
			/// </summary>
			public IPublisherConfigurationBuilder LabelOrder(string[] labelOrder)
			{
				return LabelOrderNative(labelOrder);
			}
		
			public IPublisherConfigurationBuilder ApplicationName(string appName)
			{
				return ApplicationNameNative(appName);
			}

			public IPublisherConfigurationBuilder ApplicationVersion(string appVersion)
			{
				return ApplicationVersionNative(appVersion);
			}

			public IPublisherConfigurationBuilder UsagePropertiesAutoUpdateMode(UsagePropertiesAutoUpdateMode usagePropertiesAutoUpdateMode)
			{
				return UsagePropertiesAutoUpdateModeNative((int) usagePropertiesAutoUpdateMode);
			}

			/// <summary>
			/// Integers are passed to Java unchanged; the unit is given only by the parameter name,
			/// for example seconds for CacheFlushingInterval.
			/// </summary>
			public IPublisherConfigurationBuilder UsagePropertiesAutoUpdateInterval(int interval)
			{
				return UsagePropertiesAutoUpdateIntervalNative(interval);
			}

			public IPublisherConfigurationBuilder CacheMaxMeasurements(int max)
			{
				return CacheMaxMeasurementsNative(max);
			}

			public IPublisherConfigurationBuilder CacheMaxBatchFiles(int max)
			{
				return CacheMaxBatchFilesNative(max);
			}

			public IPublisherConfigurationBuilder CacheMaxFlushesInARow(int max)
			{
				return CacheMaxFlushesInARowNative(max);
			}

			public IPublisherConfigurationBuilder CacheMinutesToRetry(int minutes)
			{
				return CacheMinutesToRetryNative(minutes);
			}

			public IPublisherConfigurationBuilder CacheMeasurementExpiry(int days)
			{
				return CacheMeasurementExpiryNative(days);
			}

			public IPublisherConfigurationBuilder CacheFlushingInterval(int seconds)
			{
				return CacheFlushingIntervalNative(seconds);
			}

			public IPublisherConfigurationBuilder KeepAliveMeasurement(bool enabled)
			{
				return KeepAliveMeasurementNative(enabled);
			}

			public IPublisherConfigurationBuilder SecureTransmission(bool secureTransmission)
			{
				return SecureTransmissionNative(secureTransmission);
			}

			public IPublisherConfigurationBuilder HttpRedirectCachingEnabled(bool enable)
			{
				return HttpRedirectCachingEnabledNative(enable);
			}

			public IPublisherConfigurationBuilder UncaughtExceptionTracking(bool enabled)
			{
				return UncaughtExceptionTrackingNative(enabled);
			}

			public IPublisherConfigurationBuilder PublisherId(string publisherId)
			{
				return PublisherIdNative(publisherId);
			}

			public IPublisherConfigurationBuilder PublisherSecret(string publisherSecret)
			{
				return PublisherSecretNative(publisherSecret);
			}

			/// <summary>
			/// Sets vce to false on the Java builder and then calls build on the builder that call
			/// returns, so any earlier vce value is overwritten before the configuration is made.
			/// </summary>
			public IPublisherConfiguration Build()
			{
				return VceNative(false).BuildNative();
			}

			/// <summary>
			/// Resolves the nested builder class once and stores it in the builder's own
			/// java_class_handle.
			/// </summary>
			internal static IntPtr class_ref => JNIEnv.FindClass("com/jalvolio/PublisherConfiguration$Builder", ref java_class_handle);

			protected override IntPtr ThresholdClass => class_ref;

			protected override Type ThresholdType => typeof(PublisherConfigurationBuilder);

			/// <summary>
			/// Used by the runtime when Java returns a builder reference to wrap, as
			/// CallBuilderMethod does after each setter.
			/// </summary>
			protected PublisherConfigurationBuilder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			/// <summary>
			/// Starts with a zero handle so the base class does not attach a Java object; the body
			/// then creates one.
			/// </summary>
			[Register(".ctor", "()V", "")]
			internal PublisherConfigurationBuilder() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero handle means the base constructor already attached a Java peer, so
				// creating a second instance is skipped.
				if (Handle != IntPtr.Zero)
				{
					return;
				}
				// When the runtime type is not exactly this class, the Java instance is created
				// from that type's own Java class through its no-argument constructor.
				if (GetType() != typeof(PublisherConfigurationBuilder))
				{
					SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V", new JValue[0]), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance(Handle, "()V", new JValue[0]);
					return;
				}
				// Otherwise the constructor ID is looked up once. StartCreateInstance allocates
				// the Java object, and FinishCreateInstance runs its constructor after the handle
				// has been set.
				if (id_ctor == IntPtr.Zero)
				{
					id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
				}
				SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor, new JValue[0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor, new JValue[0]);
			}

			/// <summary>
			/// Shared lazy lookup against the nested builder class. The ref parameter writes the ID
			/// into the caller's static field, so each Java method is resolved only once.
			/// </summary>
			private static IntPtr GetMethod(ref IntPtr methodId, string methodName, string signature)
			{
				if (methodId == IntPtr.Zero)
				{
					methodId = JNIEnv.GetMethodID(class_ref, methodName, signature);
				}
				return methodId;
			}

			/// <summary>
			/// Invokes the given Java method on this builder's peer and wraps the returned
			/// reference. TransferLocalRef hands ownership of that local reference to the wrapping
			/// step.
			/// </summary>
			private PublisherConfigurationBuilder CallBuilderMethod(IntPtr methodId, params JValue[] args)
			{
				return Java.Lang.Object.GetObject<PublisherConfigurationBuilder>(JNIEnv.CallObjectMethod(Handle, methodId, args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Creates a Java string for the value, calls the method and deletes the local string
			/// reference in finally, so it is freed even if the call throws.
			/// </summary>
			private PublisherConfigurationBuilder CallStringMethod(ref IntPtr methodId, string methodName, string value)
			{
				IntPtr method = GetMethod(ref methodId, methodName, "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;");
				IntPtr nativeValue = JNIEnv.NewString(value);
				try
				{
					return CallBuilderMethod(method, new JValue(nativeValue));
				}
				finally
				{
					JNIEnv.DeleteLocalRef(nativeValue);
				}
			}

			/// <summary>
			/// Converts the labels to a Java Map local reference, calls the method and deletes that
			/// reference in finally. GC.KeepAlive keeps labels reachable until after the call has
			/// finished.
			/// </summary>
			private PublisherConfigurationBuilder CallMapMethod(ref IntPtr methodId, string methodName, IDictionary<string, string> labels)
			{
				IntPtr method = GetMethod(ref methodId, methodName, "(Ljava/util/Map;)Lcom/jalvolio/PublisherConfiguration$Builder;");
				IntPtr nativeLabels = JavaDictionary<string, string>.ToLocalJniHandle(labels);
				PublisherConfigurationBuilder result;
				try
				{
					result = CallBuilderMethod(method, new JValue(nativeLabels));
				}
				finally
				{
					JNIEnv.DeleteLocalRef(nativeLabels);
				}
				GC.KeepAlive(labels);
				return result;
			}

			[Register("applicationDataDir", "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder ApplicationDataDirNative(string applicationDataDir)
			{
				return CallStringMethod(ref id_applicationDataDir_Ljava_lang_String_, "applicationDataDir", applicationDataDir);
			}

			[Register("applicationId", "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder ApplicationIdNative(string applicationId)
			{
				return CallStringMethod(ref id_applicationId_Ljava_lang_String_, "applicationId", applicationId);
			}

			[Register("applicationName", "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder ApplicationNameNative(string appName)
			{
				return CallStringMethod(ref id_applicationName_Ljava_lang_String_, "applicationName", appName);
			}

			[Register("applicationVersion", "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder ApplicationVersionNative(string appVersion)
			{
				return CallStringMethod(ref id_applicationVersion_Ljava_lang_String_, "applicationVersion", appVersion);
			}

			/// <summary>
			/// Produces the Java configuration object and wraps it as a PublisherConfiguration; the
			/// method ID is cached after the first build.
			/// </summary>
			[Register("build", "()Lcom/jalvolio/PublisherConfiguration;", "")]
			private PublisherConfiguration BuildNative()
			{
				if (id_build == IntPtr.Zero)
				{
					id_build = JNIEnv.GetMethodID(class_ref, "build", "()Lcom/jalvolio/PublisherConfiguration;");
				}
				return Java.Lang.Object.GetObject<PublisherConfiguration>(JNIEnv.CallObjectMethod(Handle, id_build), JniHandleOwnership.TransferLocalRef);
			}

			[Register("cacheFlushingInterval", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder CacheFlushingIntervalNative(int seconds)
			{
				// The int goes into a JValue and arrives in Java as an int; for example 30 is
				// passed as 30.
				return CallBuilderMethod(GetMethod(ref id_cacheFlushingInterval_I, "cacheFlushingInterval", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(seconds));
			}

			[Register("cacheMaxBatchFiles", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder CacheMaxBatchFilesNative(int max)
			{
				return CallBuilderMethod(GetMethod(ref id_cacheMaxBatchFiles_I, "cacheMaxBatchFiles", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(max));
			}

			[Register("cacheMaxFlushesInARow", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder CacheMaxFlushesInARowNative(int max)
			{
				return CallBuilderMethod(GetMethod(ref id_cacheMaxFlushesInARow_I, "cacheMaxFlushesInARow", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(max));
			}

			[Register("cacheMaxMeasurements", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder CacheMaxMeasurementsNative(int max)
			{
				return CallBuilderMethod(GetMethod(ref id_cacheMaxMeasurements_I, "cacheMaxMeasurements", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(max));
			}

			[Register("cacheMeasurementExpiry", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder CacheMeasurementExpiryNative(int days)
			{
				return CallBuilderMethod(GetMethod(ref id_cacheMeasurementExpiry_I, "cacheMeasurementExpiry", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(days));
			}

			[Register("cacheMinutesToRetry", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder CacheMinutesToRetryNative(int minutes)
			{
				return CallBuilderMethod(GetMethod(ref id_cacheMinutesToRetry_I, "cacheMinutesToRetry", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(minutes));
			}

			[Register("httpRedirectCachingEnabled", "(Z)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder HttpRedirectCachingEnabledNative(bool enable)
			{
				// A bool passes through a JValue and reaches Java as a boolean, matching the Z in
				// the signature.
				return CallBuilderMethod(GetMethod(ref id_httpRedirectCachingEnabled_Z, "httpRedirectCachingEnabled", "(Z)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(enable));
			}

			[Register("keepAliveMeasurement", "(Z)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder KeepAliveMeasurementNative(bool enabled)
			{
				return CallBuilderMethod(GetMethod(ref id_keepAliveMeasurement_Z, "keepAliveMeasurement", "(Z)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(enabled));
			}

			[Register("labelOrder", "([Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder LabelOrderNative(string[] labelOrder)
			{
				// The method ID is resolved before the array is created, so a failed lookup leaves
				// no Java array to release.
				IntPtr method = GetMethod(ref id_labelOrder_arrayLjava_lang_String_, "labelOrder", "([Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;");
				// Builds a Java String[] with the same length and elements as labelOrder; for two
				// elements the Java array also has two.
				IntPtr nativeArray = JNIEnv.NewArray(labelOrder);
				PublisherConfigurationBuilder result;
				try
				{
					result = CallBuilderMethod(method, new JValue(nativeArray));
				}
				finally
				{
					// The copy-back and the delete run only for a non-null array, so a null
					// labelOrder leaves nothing to copy or release.
					if (labelOrder != null)
					{
						// Copies the Java array's elements back into labelOrder, so changes Java
						// makes to the elements become visible in the C# array.
						JNIEnv.CopyArray(nativeArray, labelOrder);
						JNIEnv.DeleteLocalRef(nativeArray);
					}
				}
				// Keeps labelOrder reachable until the call and the copy-back have completed.
				GC.KeepAlive(labelOrder);
				return result;
			}

			[Register("liveEndpointUrl", "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder LiveEndpointUrlNative(string liveEndpointUrl)
			{
				return CallStringMethod(ref id_liveEndpointUrl_Ljava_lang_String_, "liveEndpointUrl", liveEndpointUrl);
			}

			[Register("liveTransmissionMode", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder LiveTransmissionModeNative(int mode)
			{
				// Receives the enum's numeric value from LiveTransmissionMode and passes it on as
				// a Java int.
				return CallBuilderMethod(GetMethod(ref id_liveTransmissionMode_I, "liveTransmissionMode", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(mode));
			}

			[Register("offlineCacheMode", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder OfflineCacheModeNative(int mode)
			{
				return CallBuilderMethod(GetMethod(ref id_offlineCacheMode_I, "offlineCacheMode", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(mode));
			}

			[Register("offlineFlushEndpointUrl", "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder OfflineFlushEndpointUrlNative(string offlineFlushEndpointUrl)
			{
				return CallStringMethod(ref id_offlineFlushEndpointUrl_Ljava_lang_String_, "offlineFlushEndpointUrl", offlineFlushEndpointUrl);
			}

			[Register("persistentLabels", "(Ljava/util/Map;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder PersistentLabelsNative(IDictionary<string, string> labels)
			{
				// Persistent labels and start labels share CallMapMethod and differ only in the
				// Java method they call.
				return CallMapMethod(ref id_persistentLabels_Ljava_util_Map_, "persistentLabels", labels);
			}

			[Register("publisherId", "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder PublisherIdNative(string publisherId)
			{
				// The publisher ID and publisher secret are each passed as a Java string through
				// CallStringMethod.
				return CallStringMethod(ref id_publisherId_Ljava_lang_String_, "publisherId", publisherId);
			}

			[Register("publisherSecret", "(Ljava/lang/String;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder PublisherSecretNative(string publisherSecret)
			{
				return CallStringMethod(ref id_publisherSecret_Ljava_lang_String_, "publisherSecret", publisherSecret);
			}

			[Register("secureTransmission", "(Z)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder SecureTransmissionNative(bool secureTransmission)
			{
				return CallBuilderMethod(GetMethod(ref id_secureTransmission_Z, "secureTransmission", "(Z)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(secureTransmission));
			}

			[Register("startLabels", "(Ljava/util/Map;)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder StartLabelsNative(IDictionary<string, string> labels)
			{
				return CallMapMethod(ref id_startLabels_Ljava_util_Map_, "startLabels", labels);
			}

			[Register("uncaughtExceptionTracking", "(Z)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder UncaughtExceptionTrackingNative(bool enabled)
			{
				return CallBuilderMethod(GetMethod(ref id_uncaughtExceptionTracking_Z, "uncaughtExceptionTracking", "(Z)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(enabled));
			}

			[Register("usagePropertiesAutoUpdateInterval", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder UsagePropertiesAutoUpdateIntervalNative(int interval)
			{
				return CallBuilderMethod(GetMethod(ref id_usagePropertiesAutoUpdateInterval_I, "usagePropertiesAutoUpdateInterval", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(interval));
			}

			[Register("usagePropertiesAutoUpdateMode", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder UsagePropertiesAutoUpdateModeNative(int mode)
			{
				// Receives the enum's numeric value from UsagePropertiesAutoUpdateMode and passes
				// it on as a Java int.
				return CallBuilderMethod(GetMethod(ref id_usagePropertiesAutoUpdateMode_I, "usagePropertiesAutoUpdateMode", "(I)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(mode));
			}

			[Register("vce", "(Z)Lcom/jalvolio/PublisherConfiguration$Builder;", "")]
			private PublisherConfigurationBuilder VceNative(bool enabled)
			{
				// Called from Build, which always passes false, so every configuration made
				// through Build has vce set to false on the Java builder.
				return CallBuilderMethod(GetMethod(ref id_vce_Z, "vce", "(Z)Lcom/jalvolio/PublisherConfiguration$Builder;"), new JValue(enabled));
			}
		}
	}
}
