// Stand-in for the game's server: starts it on the loopback address given with --urls (default http://127.0.0.1:5080),
// keeping its users in the file given with --data (default: in memory).
using GameServer;

GameServerApp.Build(args).Run();
