// Stand-in for the host framework's repeated settings: a collection holds one group per index below
// the value of its count attribute, each made by its instance creator.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public interface IRepeatedAttributeGroup
    {
        IReadOnlyList<IDriverAttribute> Attributes { get; }

        IReadOnlyList<IRepeatedAttributesCollection> RepeatedAttributesCollections { get; }
    }

    public interface IRepeatedAttributesCollection
    {
        IDriverAttribute NumberOfRepeatsAttribute { get; }

        /// <summary>The attribute that picks the index a group is shown for; the host keys collections by its tag.</summary>
        IDriverAttribute IndexAttribute { get; }

        IReadOnlyList<IRepeatedAttributeGroup> Groups { get; }
    }

    public static class RepeatedAttributeGroupFactory
    {
        public static IRepeatedAttributeGroup CreateRepeatedAttributeGroup(List<IDriverAttribute> attributes, List<IRepeatedAttributesCollection> repeatedAttributesCollections) =>
            new RepeatedAttributeGroup(attributes, repeatedAttributesCollections);

        private sealed class RepeatedAttributeGroup : IRepeatedAttributeGroup
        {
            public RepeatedAttributeGroup(IReadOnlyList<IDriverAttribute> attributes, IReadOnlyList<IRepeatedAttributesCollection> repeatedAttributesCollections)
            {
                Attributes = attributes;
                RepeatedAttributesCollections = repeatedAttributesCollections;
            }

            public IReadOnlyList<IDriverAttribute> Attributes { get; }

            public IReadOnlyList<IRepeatedAttributesCollection> RepeatedAttributesCollections { get; }
        }
    }

    public static class RepeatedAttributesCollectionFactory
    {
        public static IRepeatedAttributesCollection CreateRepeatedAttributesCollection(IDriverAttribute numberOfRepeatsAttribute, IDriverAttribute measurementAttribute, Func<IRepeatedAttributesCollection, int, IRepeatedAttributeGroup> instanceCreator) =>
            new RepeatedAttributesCollection(numberOfRepeatsAttribute, measurementAttribute, instanceCreator);

        private sealed class RepeatedAttributesCollection : IRepeatedAttributesCollection
        {
            private readonly Func<IRepeatedAttributesCollection, int, IRepeatedAttributeGroup> _instanceCreator;
            private readonly List<IRepeatedAttributeGroup> _groups = new List<IRepeatedAttributeGroup>();

            public RepeatedAttributesCollection(IDriverAttribute numberOfRepeatsAttribute, IDriverAttribute indexAttribute, Func<IRepeatedAttributesCollection, int, IRepeatedAttributeGroup> instanceCreator)
            {
                NumberOfRepeatsAttribute = numberOfRepeatsAttribute;
                IndexAttribute = indexAttribute;
                _instanceCreator = instanceCreator;
            }

            public IDriverAttribute NumberOfRepeatsAttribute { get; }

            public IDriverAttribute IndexAttribute { get; }

            /// <summary>Groups kept from an earlier read keep their settings; a smaller count drops the last ones.</summary>
            public IReadOnlyList<IRepeatedAttributeGroup> Groups
            {
                get
                {
                    int count = Convert.ToInt32(NumberOfRepeatsAttribute.Value);
                    while (_groups.Count < count)
                    {
                        _groups.Add(_instanceCreator(this, _groups.Count));
                    }

                    _groups.RemoveRange(count, _groups.Count - count);
                    return _groups.ToList();
                }
            }
        }
    }
}
