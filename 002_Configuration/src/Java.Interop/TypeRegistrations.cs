/*
 * Tells the Java interop type manager how to map Java class names in five com/jalvolio packages to
 * managed types. RegisterPackages gives the manager each package prefix paired with a lookup
 * delegate. Each delegate builds its package's table of Java-to-managed name pairs the first time
 * it is called. It then passes that table to Lookup, which asks the type manager for the matching
 * entry and loads the managed type by name.
 */
using System;
using Java.Interop;

namespace Java.Interop {
	internal class __TypeRegistrations {

		/// <summary>
		/// Per-package tables that stay null until first used; each entry pairs a slash-separated
		/// Java class name with a managed type name, split by a colon.
		/// </summary>
		static string[] package_com_jalvolio_mappings;
		static string[] package_com_jalvolio_activation_mappings;
		static string[] package_com_jalvolio_android_vce_mappings;
		static string[] package_com_jalvolio_streaming_mappings;
		static string[] package_com_jalvolio_util_cpp_mappings;

		/// <summary>
		/// Package prefixes and lookup delegates are matched by position, so a new package needs an
		/// entry at the same index in both arrays.
		/// </summary>
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[] { "com/jalvolio", "com/jalvolio/activation", "com/jalvolio/android/vce", "com/jalvolio/streaming", "com/jalvolio/util/cpp" },
					new Converter<string, Type> [] {
						lookup_com_jalvolio_package,
						lookup_com_jalvolio_activation_package,
						lookup_com_jalvolio_android_vce_package,
						lookup_com_jalvolio_streaming_package,
						lookup_com_jalvolio_util_cpp_package
					});
		}

		/// <summary>
		/// Returns null when the table has no entry for the Java name or when Type.GetType cannot
		/// load the mapped managed name.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			return type == null ? null : Type.GetType (type);
		}

		static Type lookup_com_jalvolio_package (string klass)
		{
			// Built on the first lookup and kept in the static field, so later calls for this
			// package reuse the same array.
			if (package_com_jalvolio_mappings == null) {
				package_com_jalvolio_mappings = new string [] {
					"com/jalvolio/Analytics:jalvoLio.Analytics",
					"com/jalvolio/ClientConfiguration:jalvoLio.ClientConfiguration",
					"com/jalvolio/ClientConfiguration$Builder:jalvoLio.ClientConfiguration/ClientConfigurationBuilder",
					"com/jalvolio/Configuration:jalvoLio.Configuration",
					"com/jalvolio/EventInfo:jalvoLio.EventInfo",
					"com/jalvolio/PartnerConfiguration:jalvoLio.PartnerConfiguration",
					"com/jalvolio/PartnerConfiguration$Builder:jalvoLio.PartnerConfiguration/PartnerConfigurationBuilder",
					"com/jalvolio/PublisherConfiguration:jalvoLio.PublisherConfiguration",
					"com/jalvolio/PublisherConfiguration$Builder:jalvoLio.PublisherConfiguration/PublisherConfigurationBuilder",
				};
			}
			return Lookup (package_com_jalvolio_mappings, klass);
		}

		static Type lookup_com_jalvolio_activation_package (string klass)
		{
			if (package_com_jalvolio_activation_mappings == null) {
				package_com_jalvolio_activation_mappings = new string [] {
					"com/jalvolio/activation/Activation:jalvoLio.Activation.ActivationLogic",
				};
			}
			return Lookup (package_com_jalvolio_activation_mappings, klass);
		}

		static Type lookup_com_jalvolio_android_vce_package (string klass)
		{
			if (package_com_jalvolio_android_vce_mappings == null) {
				package_com_jalvolio_android_vce_mappings = new string [] {
					"com/jalvolio/android/vce/Vce:jalvoLio.Vce",
				};
			}
			return Lookup (package_com_jalvolio_android_vce_mappings, klass);
		}

		static Type lookup_com_jalvolio_streaming_package (string klass)
		{
			// Java nested builder classes appear as Outer$Builder and need their own entries
			// beside their outer classes.
			if (package_com_jalvolio_streaming_mappings == null) {
				package_com_jalvolio_streaming_mappings = new string [] {
					"com/jalvolio/streaming/Asset:jalvoLio.Streaming.Asset",
					"com/jalvolio/streaming/PlaybackSession:jalvoLio.Streaming.PlaybackSession",
					"com/jalvolio/streaming/ReducedRequirementsStreamingAnalytics:jalvoLio.Streaming.ReducedRequirementsStreamingAnalytics",
					"com/jalvolio/streaming/StreamingAnalytics:jalvoLio.Streaming.StreamingAnalytics",
					"com/jalvolio/streaming/StreamingConfiguration:jalvoLio.Streaming.StreamingConfiguration",
					"com/jalvolio/streaming/StreamingConfiguration$Builder:jalvoLio.Streaming.StreamingConfiguration/StreamingConfigurationBuilder",
				};
			}
			return Lookup (package_com_jalvolio_streaming_mappings, klass);
		}

		static Type lookup_com_jalvolio_util_cpp_package (string klass)
		{
			if (package_com_jalvolio_util_cpp_mappings == null) {
				package_com_jalvolio_util_cpp_mappings = new string [] {
					"com/jalvolio/util/cpp/CppJavaBinder:jalvoLio.Utils.Cpp.CppJavaBinder",
				};
			}
			// As in the other lookups, any class name missing from this one-entry table yields
			// null.
			return Lookup (package_com_jalvolio_util_cpp_mappings, klass);
		}
	}
}
