// Stand-in for the Boo.Lang library, which no registry serves: the scripts only name its namespace.
namespace Boo.Lang { }
