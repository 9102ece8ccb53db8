// Starts the game at scene 0 and runs the commands typed on standard input, one a line, until the input ends.
using System;

Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
    Host.Run(line);
