// Starts the game at the menu and plays the commands typed or piped in, one a line.
using System;

Host.Start();
Host.Run(Console.In);
