// Replacement for ElectroServer 5's client API (Helper.Comparers), written for this project from its callers; not the vendor's code.
using System.Collections.Generic;

namespace Telsarex.Electroserver5.Api.Helper
{
    public static class Comparers
    {
        public static readonly IEqualityComparer<short> Shorts = EqualityComparer<short>.Default;
    }
}
