using UnityEngine;

/// <summary>
/// Camera film effect: keeps which film plays over the picture (intro, win or stop); it draws
/// nothing itself.
/// </summary>
public class SimpleBlit : MonoBehaviour
{
    public enum Film
    {
        None,
        Start,
        Win,
        Stop
    }

    public Film film;

    public void FilmStart()
    {
        film = Film.Start;
    }

    public void FilmWin()
    {
        film = Film.Win;
    }

    public void FilmStop()
    {
        film = Film.Stop;
    }
}
