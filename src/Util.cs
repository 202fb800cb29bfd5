// The namespace that Sword.cs names with `using Util;`.
namespace Util {
}
