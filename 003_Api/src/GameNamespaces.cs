// Namespaces that scripts name in "using" lines only (DoiThuongVC, LiengVC, BaCayVC); nothing in them is used.
namespace GameUtils
{
}

namespace GameCommon
{
}

namespace Assets.Script.Pib.Model
{
}
