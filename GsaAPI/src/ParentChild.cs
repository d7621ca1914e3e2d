using Pellenex.GH.Helpers;
using Pellenex.GH.Attributes;

namespace GsaAPI
{    
}
