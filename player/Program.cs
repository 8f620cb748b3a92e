// Starts the app at the main menu and plays the lines read from standard input, until the input ends
// or the app quits. An exception from a script is printed with its stack, and the next line is read.
using System;

var player = new Player();
string line;
while (!player.quit && (line = Console.ReadLine()) != null) {
	try {
		player.Run(line);
	} catch (Exception e) {
		Console.WriteLine(e);
	}
}
