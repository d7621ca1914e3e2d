using System;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Structure.Props;

namespace ZenviNia.Tests
{
    /// <summary>
    /// Section properties computed from profile dimensions, checked against hand-worked values,
    /// and catalogue look-up by name.
    /// </summary>
    public class SectionTests
    {
        private static void Near(double expected, double actual)
        {
            Assert.True(Math.Abs(expected - actual) <= 1e-9 * Math.Max(1, Math.Abs(expected)) + 1e-15,
                "expected " + expected.ToString("R") + " got " + actual.ToString("R"));
        }

        [Fact]
        public void ISectionPropertiesFromDimensions()
        {
            // h 0.3, b 0.15, tw 0.01, tf 0.02, no root radius:
            // A = 2·0.15·0.02 + 0.26·0.01 = 0.0086
            // Iyy = (0.15·0.3³ − 0.14·0.26³)/12 = (0.00405 − 0.00246064)/12 = 1.32446667e-4
            // Izz = (2·0.02·0.15³ + 0.26·0.01³)/12 = (1.35e-4 + 2.6e-7)/12 = 1.1271667e-5
            // It = (2·0.15·0.02³ + 0.28·0.01³)/3 = (2.4e-6 + 2.8e-7)/3 = 8.9333e-7
            // Sy = 0.15·0.02·0.28 + 0.01·0.26²/4 = 8.4e-4 + 1.69e-4 = 1.009e-3
            StructIProperties p = new StructIProperties("", 0.3, 0.15, 0.01, 0.02, 0);
            Near(0.0086, p.A);
            Near(1.3244666666666667e-4, p.Iyy);
            Near(1.1271666666666667e-5, p.Izz);
            Near(8.933333333333333e-7, p.It);
            Near(1.3244666666666667e-4 / 0.15, p.Zy);
            Near(1.009e-3, p.Sy);
        }

        [Fact]
        public void RectangularHollowSectionPropertiesFromDimensions()
        {
            // h 0.2, b 0.1, t 0.01, square corners:
            // A = 0.02 − 0.08·0.18 = 0.0056
            // Iyy = (0.1·0.2³ − 0.08·0.18³)/12 = (8e-4 − 4.6656e-4)/12 = 2.7786667e-5
            // Izz = (0.2·0.1³ − 0.18·0.08³)/12 = (2e-4 − 9.216e-5)/12 = 8.9866667e-6
            // It = t³p/3 + 4Ah²t/p with p = 2(0.09 + 0.19) = 0.56, Ah = 0.09·0.19 = 0.0171:
            //    = 1e-6·0.56/3 + 4·0.0171²·0.01/0.56 = 1.8667e-7 + 2.08864e-5
            StructRHSProperties p = new StructRHSProperties("", 0.2, 0.1, 0.01, 0.01, 0, 0);
            Near(0.0056, p.A);
            Near(2.7786666666666667e-5, p.Iyy);
            Near(8.986666666666667e-6, p.Izz);
            Near(1e-6 * 0.56 / 3 + 4 * 0.0171 * 0.0171 * 0.01 / 0.56, p.It);
            Near(0.0056 * 0.2 / 0.3, p.Asz);
        }

        [Fact]
        public void CircularSectionPropertiesFromDimensions()
        {
            // Solid d 0.1: A = π·0.01/4, I = π·1e-4/64, J = 2I, plastic modulus d³/6.
            StructCircProperties c = new StructCircProperties("", 0.1);
            Near(Math.PI * 0.01 / 4, c.A);
            Near(Math.PI * 1e-4 / 64, c.Iyy);
            Near(Math.PI * 1e-4 / 32, c.It);
            Near(1e-3 / 6, c.Sz);
            // Tube d 0.1, t 0.005: A = π(0.1² − 0.09²)/4, I = π(0.1⁴ − 0.09⁴)/64.
            StructCHSProperties t = new StructCHSProperties("", 0.1, 0.005);
            Near(Math.PI * (0.01 - 0.0081) / 4, t.A);
            Near(Math.PI * (1e-4 - 6.561e-5) / 64, t.Izz);
        }

        [Fact]
        public void OutlineOfAnISectionGivesItsClosedFormProperties()
        {
            // A perimeter section traced around the same I section gives the same area and
            // second moments by Green's theorem as the closed forms.
            StructIProperties i = new StructIProperties("", 0.3, 0.15, 0.01, 0.02, 0);
            StructBaseProperties g = StructBaseProperties.Parse(new StructGeoPerim(new Polyline(
                new Point3d[]
                {
                    new Point3d(0, -0.075, -0.15), new Point3d(0, 0.075, -0.15), new Point3d(0, 0.075, -0.13),
                    new Point3d(0, 0.005, -0.13), new Point3d(0, 0.005, 0.13), new Point3d(0, 0.075, 0.13),
                    new Point3d(0, 0.075, 0.15), new Point3d(0, -0.075, 0.15), new Point3d(0, -0.075, 0.13),
                    new Point3d(0, -0.005, 0.13), new Point3d(0, -0.005, -0.13), new Point3d(0, -0.075, -0.13)
                }), 1).ToString());
            Assert.IsType<StructGeoPerim>(g);
            Near(i.A, g.A);
            Near(i.Iyy, g.Iyy);
            Near(i.Izz, g.Izz);
            Assert.True(Math.Abs(i.Sy - g.Sy) < 1e-9);
        }

        [Fact]
        public void StandardSectionTextInMillimetresIsReadInMetres()
        {
            StructBaseProperties p = StructBaseProperties.Parse("STD RHS(mm) 200 100 10 10");
            StructRHSProperties rhs = Assert.IsType<StructRHSProperties>(p);
            Near(0.2, rhs.h);
            Near(0.0056, rhs.A);
            Assert.Null(StructBaseProperties.Parse("STD XYZ(mm) 1 2"));
        }

        [Fact]
        public void ExplicitPropertiesTextIsReadBackWithShearAreas()
        {
            // Shear areas are written as factors of the area and read back as areas; mm² and
            // mm⁴ are read in m² and m⁴.
            StructBaseProperties e = new StructBaseProperties("", 0.01, 1e-4, 2e-5, 3e-6, 0.008, 0.005);
            StructBaseProperties back = StructBaseProperties.Parse(e.ToString());
            Near(0.01, back.A);
            Near(3e-6, back.It);
            Near(0.008, back.Asy);
            Near(0.005, back.Asz);
            StructBaseProperties mm = StructBaseProperties.Parse("EXP(mm) 10000 1e8 2e7 3e6 0.8 0.5");
            Near(0.01, mm.A);
            Near(1e-4, mm.Iyy);
            Near(0.008, mm.Asy);
        }

        [Fact]
        public void CatalogueSectionIsFoundByName()
        {
            // UB457x191x67: h 453.4, b 189.9, tw 8.5, tf 12.7, r 10.2 mm; catalogue area 85.5 cm².
            StructBaseProperties p = StructBaseProperties.Parse("CAT UB UB457x191x67");
            StructIProperties ub = Assert.IsType<StructIProperties>(p);
            Near(0.4534, ub.h);
            Assert.True(Math.Abs(ub.A - 85.5e-4) < 0.5e-4);
            Assert.Equal("UB457x191x67", ub.Title);
            Assert.Equal(ub.A, StructBaseProperties.Parse("ub457x191x67").A);
            Assert.Null(StructBaseProperties.Parse("CAT UC UB457x191x67"));
        }
    }
}
