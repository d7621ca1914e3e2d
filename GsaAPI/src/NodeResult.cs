using System.Runtime.CompilerServices;
using Pellenex.Data;
using Pellenex.Gsa;
using Pellenex.GH.Helpers;
using Pellenex.GH.Attributes;


namespace GsaAPI
{
}
