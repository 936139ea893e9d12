// The game's start: builds the scene, then reads one command a line from standard input (see
// README.md). After each command it runs a frame and prints what changed.
using System;

var scene = new Scene();
scene.Start();
scene.Changes().ForEach(Console.WriteLine);
string command;
while ((command = Console.ReadLine()) != null) {
    scene.Run(command);
    scene.Changes().ForEach(Console.WriteLine);
}
