// Starts the game the way the engine would, then takes typed commands, one a line, until input ends.
var host = new Host();
string line;
while ((line = System.Console.ReadLine()) != null) host.Run(line);
