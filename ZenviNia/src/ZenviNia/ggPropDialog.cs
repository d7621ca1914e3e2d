using System.Windows.Forms;
using Rhino.Geometry;
using Newtonsoft.Json;

namespace ZenviNia
{
}
