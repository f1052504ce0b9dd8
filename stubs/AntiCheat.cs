// Stand-in for the anti-cheat library's namespace, which the shop files import and do not use.
namespace CodeStage.AntiCheat.ObscuredTypes { }
