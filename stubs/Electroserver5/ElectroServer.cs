// Replacement for ElectroServer 5's client API (ElectroServer), written for this project from its callers; not the vendor's code.
using Telsarex.Electroserver5.Core;

namespace Telsarex.Electroserver5.Api
{
    public class ElectroServer
    {
        private readonly EsEngine engine = new EsEngine();

        public EsEngine Engine { get { return engine; } }
    }
}
