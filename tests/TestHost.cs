/*
 * Gives the tests a TD-SCDMA ModeHost loaded from the plug-in and test assemblies, plus extension
 * methods that reach attributes, their state and their traces by AttributeTag. BuildPanels and
 * Shown flatten settings panels into the attributes they display. OtherModeMeasurementFactory is
 * exported under "OtherMode". Its CreateMeasurement throws, so a test would fail if the TD-SCDMA
 * mode ever built it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Tests
{
    /// <summary>Exported for another mode, so the TD-SCDMA mode must leave it out.</summary>
    [ExportMeasurementFactory("Other Measurement", "OtherMode")]
    public sealed class OtherModeMeasurementFactory : IMeasurementFactory
    {
        public string MeasurementName => "Other Measurement";

        public int MeasurementEnabledAttributeIdentifier => 1;

        public IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo) =>
            throw new System.InvalidOperationException("A factory of another mode is never instantiated.");
    }

    internal static class TestHost
    {
        /// <summary>The host as MEF composes the plug-in, beside a factory exported for another mode.</summary>
        public static ModeHost Create() => ModeHost.Load("Tdscdma", typeof(ModeFactory).Assembly, typeof(TestHost).Assembly);

        /// <summary>
        /// Attributes are looked up by the enum's name string, the key AttributesByTag uses.
        /// </summary>
        public static IDriverAttribute Get(this ModeHost host, AttributeTag tag) => host.AttributesByTag[tag.ToString()];

        /// <summary>
        /// Writes go through the attribute's Value, so range checks throw here, as the tests
        /// expect.
        /// </summary>
        public static void Set(this ModeHost host, AttributeTag tag, object value) => host.Get(tag).Value = value;

        /// <summary>
        /// Visibility and enablement come from the host's state for the attribute, so they reflect
        /// every setting changed so far.
        /// </summary>
        public static bool Visible(this ModeHost host, AttributeTag tag) => host.StateOf(host.Get(tag)).Visible;

        public static bool Enabled(this ModeHost host, AttributeTag tag) => host.StateOf(host.Get(tag)).Enabled;

        public static ITrace Trace(this ModeHost host, AttributeTag tag) => host.TracesByTag[tag.ToString()];

        /// <summary>
        /// Builds the selector string from the trace's data attribute, the same string the tests
        /// pass to SimulateAcquisition.
        /// </summary>
        public static string Selector(this ITrace trace) => SelectorString.Build(trace.DataAttribute.SelectorDictionary);

        /// <summary>Builds the measurement's tier-one list and every tier-two list; returns the attributes shown.</summary>
        public static List<IDriverAttribute> BuildPanels(this ModeHost host, string measurementName)
        {
            // Gathers tier one and then every tier-two list, so repeated groups add their
            // attributes once per group.
            var panel = (IMeasurementSettingsPanelMultipleMeasurements)host.Measurement(measurementName).SettingsPanel;
            var builder = new SettingsPanelBuilder();
            var items = panel.CreateTier1ViewModelAttributes(builder, host.AttributesByTag, host.CollectionsByIndexTag).ToList();
            items.AddRange(panel.CreateTierTwoListItems(builder, host.AttributesByTag, host.CollectionsByIndexTag).SelectMany(item => item.CreateViewModelAttributes()));
            return Shown(items).ToList();
        }

        /// <summary>
        /// Walks the tree depth first: each item's attribute comes before its children's
        /// attributes, and items with no attribute are dropped.
        /// </summary>
        public static IEnumerable<IDriverAttribute> Shown(IEnumerable<IViewModelAttribute> items) =>
            items.SelectMany(item => Shown(item.Children).Prepend(item.Attribute)).Where(attribute => attribute != null);

        public static IEnumerable<string> Tags(this IEnumerable<IDriverAttribute> attributes) => attributes.Select(attribute => attribute.Tag);
    }
}
