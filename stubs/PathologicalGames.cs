// Stand-in for PathologicalGames (pooling), of which the scripts use only the namespace. An empty namespace
// reaches no other assembly, so src/Assembly-CSharp.csproj compiles this file with the scripts.
namespace PathologicalGames { }
