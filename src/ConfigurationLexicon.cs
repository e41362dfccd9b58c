using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
	/// <summary>
	/// Provides keys you can use to set attributes by name, or to register custom logic for when items are added or removed from a dictionary.
	/// </summary>
	public static class ConfigurationLexicon
	{
		/// <summary>
		/// ACP
		/// </summary>
		private const string ACPTraceKey = "ACPTrace";

		/// <summary>
		/// CHP_TDSCDMA_TRACE_NAME
		/// </summary>
		private const string CHPTraceKey = "CHPTrace";

		/// <summary>
		/// EVM constellation
		/// </summary>
		private const string ModAccConstellationTraceKey = "ModAccConstellationTrace";

		/// <summary>
		/// Code domain error trace
		/// </summary>
		private const string ModAccCodeDomainErrorTraceKey = "ModAccCodeDomainErrorTrace";

		/// <summary>
		/// Maximum code domain error
		/// </summary>
		private const string ModAccMaximumCodeDomainErrorTraceKey = "ModAccMaximumCodeDomainError";

		/// <summary>
		/// EVM trace
		/// </summary>
		private const string ModAccEVMTraceKey = "ModAccEVMTrace";

		/// <summary>
		/// Maximum EVM
		/// </summary>
		private const string ModAccMaximumEVMTraceKey = "ModAccMaximumEVMTrace";

		/// <summary>
		/// Magnitude error trace
		/// </summary>
		private const string ModAccMagnitudeErrorTraceKey = "ModAccMagnitudeErrorTrace";

		/// <summary>
		/// Maximum magnitude error
		/// </summary>
		private const string ModAccMaximumMagnitudeErrorTraceKey = "ModAccMaximumMagnitudeErrorTrace";

		/// <summary>
		///Phase error trace
		/// </summary>
		private const string ModAccPhaseErrorTraceKey = "ModAccPhaseErrorTrace";

		/// <summary>
		/// Maximum phase error
		/// </summary>
		private const string ModAccMaximumPhaseErrorTraceKey = "ModAccMaximumPhaseErrorTrace";

		/// <summary>
		/// OBW_TDSCDMA_TRACE_NAME
		/// </summary>
		private const string OBWTraceKey = "OBWTrace";

		/// <summary>
		/// Emmission mask data
		/// </summary>
		private const string SEMTraceKey = "SEMTrace";

		/// <summary>
		/// ACP
		/// </summary>
		public static string ACPTrace
		{
			// The key string is the contract: anything that stores or looks up a trace by name
			// must get this exact value, so renaming the constant breaks existing lookups.
			get { return ACPTraceKey; }
		}

		/// <summary>
		/// CHP_TDSCDMA_TRACE_NAME
		/// </summary>
		public static string CHPTrace
		{
			// Returns the fixed key for the channel power trace; callers compare it by exact
			// string equality.
			get { return CHPTraceKey; }
		}

		/// <summary>
		/// EVM constellation
		/// </summary>
		public static string ModAccConstellationTrace
		{
			// Each getter returns a private constant, so every caller sees the same string and no
			// caller can reassign it.
			get { return ModAccConstellationTraceKey; }
		}

		/// <summary>
		/// Code Domain Error Trace
		/// </summary>
		public static string ModAccCodeDomainErrorTrace
		{
			// Keys must stay distinct from each other; two properties returning the same string
			// would make their traces share one dictionary entry.
			get { return ModAccCodeDomainErrorTraceKey; }
		}

		/// <summary>
		/// Maximum Code Domain Error
		/// </summary>
		public static string ModAccMaximumCodeDomainErrorTrace
		{
			// This property's name ends in "Trace" but the key it returns does not, so callers
			// must use the property rather than build the key from the property name.
			get { return ModAccMaximumCodeDomainErrorTraceKey; }
		}

		/// <summary>
		/// EVM Trace
		/// </summary>
		public static string ModAccEVMTrace
		{
			get { return ModAccEVMTraceKey; }
		}

		/// <summary>
		/// Maximum EVM
		/// </summary>
		public static string ModAccMaximumEVMTrace
		{
			get { return ModAccMaximumEVMTraceKey; }
		}

		/// <summary>
		/// Magnitude Error Trace
		/// </summary>
		public static string ModAccMagnitudeErrorTrace
		{
			get { return ModAccMagnitudeErrorTraceKey; }
		}

		/// <summary>
		/// Maximum magnitude error
		/// </summary>
		public static string ModAccMaximumMagnitudeErrorTrace
		{
			get { return ModAccMaximumMagnitudeErrorTraceKey; }
		}

		/// <summary>
		/// Phase Error Trace
		/// </summary>
		public static string ModAccPhaseErrorTrace
		{
			get { return ModAccPhaseErrorTraceKey; }
		}

		/// <summary>
		/// Maximum phase error
		/// </summary>
		public static string ModAccMaximumPhaseErrorTrace
		{
			get { return ModAccMaximumPhaseErrorTraceKey; }
		}

		/// <summary>
		/// OBW_TDSCDMA_TRACE_NAME
		/// </summary>
		public static string OBWTrace
		{
			// The occupied bandwidth trace key follows the same naming pattern as the other
			// spectrum keys.
			get { return OBWTraceKey; }
		}

		/// <summary>
		/// SEM trace
		/// </summary>
		public static string SEMTrace
		{
			// The spectral emission mask trace key is the last key in this class.
			get { return SEMTraceKey; }
		}
	}
}
