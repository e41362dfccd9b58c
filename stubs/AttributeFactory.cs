// Stand-in for the host framework's attribute factory. The mode calls its members positionally and
// under three sets of parameter names; C# cannot overload on names alone, so the overloads that share
// their parameter types are told apart by a trailing optional parameter that no caller passes.
using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn;
using Range = NationalInstruments.InstrumentFramework.RFSigAn.Range;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>Marks the overloads that take the mode attributes' parameter names.</summary>
    public sealed class ModeParameterNames
    {
    }

    /// <summary>Marks the overloads that take the ACP attributes' parameter names.</summary>
    public sealed class AcpParameterNames
    {
    }

    public delegate int FetchDelegate<T>(IDriverOperations driverOperations, string selectorString, double timeout, ref T data);

    public delegate int FetchArrayDelegate<T>(IDriverOperations driverOperations, string[] selectorStrings, double timeout, out T data);

    public static class AttributeFactory
    {
        public static BooleanAttribute CreateMeasurementEnabledAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int identifier, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isComposite, string displayName, string tag, string folderName, BaseEnabledStateChecker stateChecker, bool isRepeatedAttribute) =>
            new BooleanAttribute(identifier, rfmxId, modeIdsToRfmxSessionInstanceId, displayName, tag, folderName, stateChecker, false);

        public static BooleanAttribute CreateMeasurementEnabledAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int identifier, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isUserManagedInput, string description, string attributeTag, string attributeFolder, BaseEnabledStateChecker stateChecker, bool isInStack, AcpParameterNames acpParameterNames = null) =>
            new BooleanAttribute(identifier, rfmxId, modeIdsToRfmxSessionInstanceId, description, attributeTag, attributeFolder, stateChecker, false);

        public static BooleanAttribute CreateBooleanAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isComposite, string displayName, string tag, string folderName, BaseEnabledStateChecker stateChecker, bool defaultRfmxValue, bool isInputField) =>
            new BooleanAttribute(rfmxId, rfmxId, modeIdsToRfmxSessionInstanceId, displayName, tag, folderName, stateChecker, defaultRfmxValue);

        public static BooleanAttribute CreateBooleanAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isUserManagedInput, string description, string attributeTag, string attributeFolder, BaseEnabledStateChecker stateChecker, bool defaultValue, bool isInStack, AcpParameterNames acpParameterNames = null) =>
            new BooleanAttribute(rfmxId, rfmxId, modeIdsToRfmxSessionInstanceId, description, attributeTag, attributeFolder, stateChecker, defaultValue);

        /// <summary>An on/off setting shown as a choice; held as a boolean.</summary>
        public static BooleanAttribute CreateBooleanEnumAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isComposite, string displayName, string tag, string folderName, BaseEnabledStateChecker stateChecker, bool defaultRfmxValue, bool isInputField) =>
            new BooleanAttribute(rfmxId, rfmxId, modeIdsToRfmxSessionInstanceId, displayName, tag, folderName, stateChecker, defaultRfmxValue);

        public static BooleanAttribute CreateBooleanEnumAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool genericAttribute, bool isLevelAttribute, string displayString, string attributeTagString, string folder, BaseEnabledStateChecker stateChecker, bool defaultValue, bool defaultValueOverrideDriver, ModeParameterNames modeParameterNames = null) =>
            new BooleanAttribute(rfmxId, rfmxId, modeIdsToRfmxSessionInstanceId, displayString, attributeTagString, folder, stateChecker, defaultValue);

        public static BooleanAttribute CreateBooleanEnumAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isUserManagedInput, string description, string attributeTag, string attributeFolder, BaseEnabledStateChecker stateChecker, bool defaultValue, bool isInStack, AcpParameterNames acpParameterNames = null) =>
            new BooleanAttribute(rfmxId, rfmxId, modeIdsToRfmxSessionInstanceId, description, attributeTag, attributeFolder, stateChecker, defaultValue);

        public static DoubleAttribute CreateDoubleAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isComposite, string displayName, string tag, string folderName, BaseEnabledStateChecker stateChecker, double defaultRfmxValue, UnitsChecker unitsChecker, DefaultDoubleRangeChecker rangeChecker, DoubleFormatter doubleFormatter, bool isInputField) =>
            new DoubleAttribute(rfmxId, modeIdsToRfmxSessionInstanceId, displayName, tag, folderName, stateChecker, defaultRfmxValue, rangeChecker);

        public static DoubleAttribute CreateDoubleAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool genericAttribute, bool isLevelAttribute, string displayString, string attributeTagString, string folder, BaseEnabledStateChecker stateChecker, double defaultValue, UnitsChecker unitsChecker, DefaultDoubleRangeChecker rangeChecker, DoubleFormatter doubleFormatter, bool defaultValueOverrideDriver, ModeParameterNames modeParameterNames = null) =>
            new DoubleAttribute(rfmxId, modeIdsToRfmxSessionInstanceId, displayString, attributeTagString, folder, stateChecker, defaultValue, rangeChecker);

        public static DoubleAttribute CreateDoubleAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isUserManagedInput, string description, string attributeTag, string attributeFolder, BaseEnabledStateChecker stateChecker, double defaultValue, UnitsChecker unitsChecker, DefaultDoubleRangeChecker rangeChecker, DoubleFormatter doubleFormatter, bool isInStack, AcpParameterNames acpParameterNames = null) =>
            new DoubleAttribute(rfmxId, modeIdsToRfmxSessionInstanceId, description, attributeTag, attributeFolder, stateChecker, defaultValue, rangeChecker);

        public static IntegerAttribute CreateIntegerAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isComposite, string displayName, string tag, string folderName, BaseEnabledStateChecker stateChecker, long defaultRfmxValue, UnitsChecker unitsChecker, DefaultIntegerRangeChecker rangeChecker, bool isInputField) =>
            new IntegerAttribute(rfmxId, modeIdsToRfmxSessionInstanceId, displayName, tag, folderName, stateChecker, defaultRfmxValue, rangeChecker, null);

        public static IntegerAttribute CreateIntegerAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool genericAttribute, bool isLevelAttribute, string displayString, string attributeTagString, string folder, BaseEnabledStateChecker stateChecker, long defaultValue, UnitsChecker unitsChecker, DefaultIntegerRangeChecker rangeChecker, bool defaultValueOverrideDriver, ModeParameterNames modeParameterNames = null) =>
            new IntegerAttribute(rfmxId, modeIdsToRfmxSessionInstanceId, displayString, attributeTagString, folder, stateChecker, defaultValue, rangeChecker, null);

        public static IntegerAttribute CreateIntegerAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isUserManagedInput, string description, string attributeTag, string attributeFolder, BaseEnabledStateChecker stateChecker, long defaultValue, UnitsChecker unitsChecker, DefaultIntegerRangeChecker rangeChecker, bool isInStack, AcpParameterNames acpParameterNames = null) =>
            new IntegerAttribute(rfmxId, modeIdsToRfmxSessionInstanceId, description, attributeTag, attributeFolder, stateChecker, defaultValue, rangeChecker, null);

        /// <summary>An integer that a value outside its range is brought into instead of being refused.</summary>
        public static IntegerAttribute CreateIntegerCoercibleAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isComposite, string displayName, string tag, string folderName, BaseEnabledStateChecker stateChecker, long defaultRfmxValue, UnitsChecker unitsChecker, Range rangeChecker, bool isInputField) =>
            new IntegerAttribute(rfmxId, modeIdsToRfmxSessionInstanceId, displayName, tag, folderName, stateChecker, defaultRfmxValue, null, rangeChecker);

        public static IntegerAttribute CreateIntegerCoercibleAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isUserManagedInput, string description, string attributeTag, string attributeFolder, BaseEnabledStateChecker stateChecker, long defaultValue, UnitsChecker unitsChecker, Range rangeChecker, bool isInStack, AcpParameterNames acpParameterNames = null) =>
            new IntegerAttribute(rfmxId, modeIdsToRfmxSessionInstanceId, description, attributeTag, attributeFolder, stateChecker, defaultValue, null, rangeChecker);

        public static EnumAttribute<T> CreateEnumAttribute<T>(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isComposite, string displayName, string tag, string folderName, BaseEnabledStateChecker stateChecker, IDictionary<T, string> enumMapping, T defaultRfmxValue, bool isInputField, bool isAdvanced) =>
            new EnumAttribute<T>(rfmxId, modeIdsToRfmxSessionInstanceId, displayName, tag, folderName, stateChecker, enumMapping, defaultRfmxValue);

        public static EnumAttribute<T> CreateEnumAttribute<T>(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool genericAttribute, bool isLevelAttribute, string displayString, string attributeTagString, string folder, BaseEnabledStateChecker stateChecker, IDictionary<T, string> valueDisplayStringsToValues, T defaultValue, bool defaultValueOverrideDriver, bool customAttributeCreationAllowed, ModeParameterNames modeParameterNames = null) =>
            new EnumAttribute<T>(rfmxId, modeIdsToRfmxSessionInstanceId, displayString, attributeTagString, folder, stateChecker, valueDisplayStringsToValues, defaultValue);

        public static EnumAttribute<T> CreateEnumAttribute<T>(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, bool isUserManagedInput, string description, string attributeTag, string attributeFolder, BaseEnabledStateChecker stateChecker, IDictionary<T, string> mappingTable, T defaultValue, bool isInStack) =>
            new EnumAttribute<T>(rfmxId, modeIdsToRfmxSessionInstanceId, description, attributeTag, attributeFolder, stateChecker, mappingTable, defaultValue);

        public static StringAttribute CreateStringAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool genericAttribute, bool isLevelAttribute, string displayString, string attributeTagString, string folder, BaseEnabledStateChecker stateChecker, string defaultValue, bool defaultValueOverrideDriver) =>
            new StringAttribute(rfmxId, modeIdsToRfmxSessionInstanceId, displayString, attributeTagString, folder, stateChecker, defaultValue);

        /// <summary>The trigger type, one of <see cref="RFmxTriggerType"/>.</summary>
        public static EnumAttribute<long> CreateTriggerTypeAttribute(int delegateId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, string attributeTagString, string folder, int defaultValue, int digitalEdgeTriggerSourceId, int iqPowerEdgeTriggerSourceId)
        {
            var triggerTypes = new Dictionary<long, string>();
            foreach (RFmxTriggerType triggerType in Enum.GetValues(typeof(RFmxTriggerType)))
            {
                triggerTypes.Add((long)triggerType, triggerType.ToString());
            }

            return new EnumAttribute<long>(delegateId, modeIdsToRfmxSessionInstanceId, "Trigger Type", attributeTagString, folder, new DefaultStateChecker(), triggerTypes, defaultValue);
        }

        /// <summary>The reference level as the traces plot it, in dBm.</summary>
        public static DoubleAttribute CreateReferenceLevelInDbmUnitAttribute(IDictionary<string, int> modeIdsToRfmxSessionInstanceId, string tag, string folder, int referenceLevelIdentifier) =>
            new DoubleAttribute(referenceLevelIdentifier, modeIdsToRfmxSessionInstanceId, "Reference Level (dBm)", tag, folder, new DefaultStateChecker(), 0.0, null);

        public static ActionAttribute CreateAutoLevelActionAttribute(string tag, Action action) => new ActionAttribute(tag, action);

        public static DoubleAttribute CreateAutoLevelMeasurementIntervalAttribute(IDictionary<string, int> modeIdsToRfmxSessionInstanceId, string tag, double defaultValue, DefaultDoubleRangeChecker rangeChecker) =>
            new DoubleAttribute(0, modeIdsToRfmxSessionInstanceId, "Measurement Interval", tag, string.Empty, new DefaultStateChecker(), defaultValue, rangeChecker);

        /// <summary>Set to true to have the host level the reference over the measurement interval.</summary>
        public static BooleanAttribute CreateAutoLevelAttribute(string tag, BaseEnabledStateChecker stateChecker, IDoubleAttribute measurementIntervalAttribute) =>
            new BooleanAttribute(0, 0, null, "Auto Level", tag, string.Empty, stateChecker, false);

        public static TraceAttribute<Spectrum<float>> CreateFloatSpectrumAttribute(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, string displayName, string tag, string folderName, BaseEnabledStateChecker stateChecker, FetchDelegate<Spectrum<float>> fetch, UnitsChecker unitsChecker) =>
            new TraceAttribute<Spectrum<float>>(rfmxId, modeIdsToRfmxSessionInstanceId, displayName, tag, folderName, stateChecker, fetch, null);

        /// <summary>Trace data fetched once for one selector string.</summary>
        public static TraceAttribute<T> CreateTraceAttribute<T>(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, string displayName, string tag, string folderName, BaseEnabledStateChecker stateChecker, FetchDelegate<T> fetch, UnitsChecker unitsChecker) =>
            new TraceAttribute<T>(rfmxId, modeIdsToRfmxSessionInstanceId, displayName, tag, folderName, stateChecker, fetch, null);

        /// <summary>Trace data fetched for several selector strings at once.</summary>
        public static TraceAttribute<T> CreateTraceAttribute<T>(AttributeAccess accessFlags, UpdateBehavior updateBehavior, int rfmxId, IDictionary<string, int> modeIdsToRfmxSessionInstanceId, bool isOptional, string displayName, string tag, string folderName, BaseEnabledStateChecker stateChecker, FetchArrayDelegate<T> fetch, UnitsChecker unitsChecker) =>
            new TraceAttribute<T>(rfmxId, modeIdsToRfmxSessionInstanceId, displayName, tag, folderName, stateChecker, null, fetch);
    }

    /// <summary>Holds a trace's data and the fetch that brings it from the instrument.</summary>
    public sealed class TraceAttribute<T> : DriverAttribute<T>, ITraceAttribute
    {
        private readonly FetchDelegate<T> _fetch;
        private readonly FetchArrayDelegate<T> _fetchArray;

        public TraceAttribute(int rfmxId, IDictionary<string, int> selectorDictionary, string displayName, string tag, string folder, BaseEnabledStateChecker stateChecker, FetchDelegate<T> fetch, FetchArrayDelegate<T> fetchArray)
            : base(rfmxId, rfmxId, selectorDictionary, displayName, tag, folder, stateChecker, default(T))
        {
            _fetch = fetch;
            _fetchArray = fetchArray;
        }

        public int Fetch(IDriverOperations driverOperations, string[] selectorStrings, double timeout)
        {
            T data = CurrentValue;
            int status = _fetchArray != null
                ? _fetchArray(driverOperations, selectorStrings, timeout, out data)
                : _fetch(driverOperations, selectorStrings[0], timeout, ref data);
            CurrentValue = data;
            return status;
        }
    }
}
