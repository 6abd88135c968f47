/*
 * A single shared instance, main, holds a flag and two lists of strings.
 */
using System.Collections.Generic;

public class Player
{
    public static Player main = new Player();

    public bool Mark;
    public List<string> correntImage = new List<string>();
    public List<string> ownedImage = new List<string>();
}
