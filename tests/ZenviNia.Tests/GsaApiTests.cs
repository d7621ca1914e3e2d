using System;
using System.Collections.ObjectModel;
using Xunit;

namespace ZenviNia.Tests
{
    using GsaAPI;

    public class GsaApiTests
    {
        [Fact]
        public void EndReleaseIsReleasedWhereItHasAStiffnessAndRejectsNegativeOnes()
        {
            // A null stiffness means fixed and any given stiffness means released, so Y with
            // stiffness 0 is released just as Z with 5 is, while X stays fixed.
            Bool6 released = new EndRelease(new NullableDouble6(null, 0, 5, null, null, null)).Releases;
            Assert.Equal(new[] { false, true, true, false, false, false }, new[] { released.X, released.Y, released.Z, released.XX, released.YY, released.ZZ });

            // Built from flags, each released component gets stiffness 0 and each fixed one stays
            // null.
            NullableDouble6 stiffness = new EndRelease(new Bool6(true, false, false, false, true, false)).Stiffnesses;
            Assert.Equal(new double?[] { 0, null, null, null, 0, null }, new[] { stiffness.X, stiffness.Y, stiffness.Z, stiffness.XX, stiffness.YY, stiffness.ZZ });

            // A negative stiffness is rejected when the release is built, not later when it is
            // used.
            Assert.Throws<ArgumentException>(() => new EndRelease(new NullableDouble6(null, null, -1, null, null, null)));
        }

        [Fact]
        public void SixComponentValuesTakeTranslationsThenRotations()
        {
            // Constructor arguments run X, Y, Z, then XX, YY, ZZ, for both the double and the flag
            // form.
            var d = new Double6(1, 2, 3, 4, 5, 6);
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6 }, new[] { d.X, d.Y, d.Z, d.XX, d.YY, d.ZZ });
            var b = new Bool6(false, false, true, true, false, false);
            Assert.Equal(new[] { false, false, true, true, false, false }, new[] { b.X, b.Y, b.Z, b.XX, b.YY, b.ZZ });
        }

        [Fact]
        public void Prop2DModifierKeepsByAndToApart()
        {
            Prop2DModifier modifier = new Prop2D().PropertyModifier;
            modifier.InPlane = new Prop2DModifierAttribute(Prop2DModifierOptionType.BY, 0.5);
            modifier.Bending = new Prop2DModifierAttribute(Prop2DModifierOptionType.TO, 0.8);

            Assert.Equal(Prop2DModifierOptionType.BY, modifier.InPlane.Option);
            Assert.Equal(0.5, modifier.InPlane.Value);
            Assert.Equal(Prop2DModifierOptionType.TO, modifier.Bending.Option);
            Assert.Equal(0.8, modifier.Bending.Value);
            // A TO value below zero is refused at construction.
            Assert.Throws<ArgumentException>(() => new Prop2DModifierAttribute(Prop2DModifierOptionType.TO, -0.1));
        }

        [Fact]
        public void NodeSetThroughTheApiReadsBack()
        {
            var node = new Node { AxisProperty = 2, SpringProperty = 3, MassProperty = 4, DamperProperty = 5 };
            node.Position.X = 1.5;

            Assert.Equal(new[] { 2, 3, 4, 5 }, new[] { node.AxisProperty, node.SpringProperty, node.MassProperty, node.DamperProperty });
            Assert.Equal(1.5, node.Position.X);
        }

        [Fact]
        public void ElementTopologyAndTypeSetThroughTheApiReadBack()
        {
            var element = new Element { Type = ElementType.QUAD4, Topology = new ReadOnlyCollection<int>(new[] { 1, 2, 3, 4 }) };

            Assert.Equal(ElementType.QUAD4, element.Type);
            // The type reads back as its enum name.
            Assert.Equal("QUAD4", element.TypeAsString());
            Assert.Equal(new[] { 1, 2, 3, 4 }, element.Topology);
        }
    }
}
