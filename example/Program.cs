using System;

// The start: loads the scene, then reads one line at a time and prints what the screen shows.
SimulatorScene scene = new SimulatorScene();
Console.WriteLine(scene.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    scene.Command(line);
    Console.WriteLine(scene.Screen());
}
