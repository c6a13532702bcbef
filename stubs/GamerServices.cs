// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in and profile
// services), which MonoGame does not have. The game's files only name the namespace in a using
// line and call nothing in it, so this declares the namespace and nothing else.
namespace Microsoft.Xna.Framework.GamerServices
{
}
