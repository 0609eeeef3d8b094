// The engine's part: builds the level, then plays the commands read from standard input, one a line,
// and prints after each what the screen would show.
using UnityEngine;
using UnityEngine.UI;

// Building the level runs no frame; the first command runs the first one.
var level = new Level();
string line;
while ((line = System.Console.ReadLine()) != null)
{
    var w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
    int n = 0;
    // A count is taken only from exactly two words whose second is a positive integer.
    bool counted = w.Length == 2 && int.TryParse(w[1], out n) && n > 0;
    // "wait 10" becomes "wait N" with n 10; "up 3" becomes "up N" and "right 0" becomes "", which
    // no case matches, so both get the usage line.
    switch (w.Length == 1 ? w[0] : counted ? w[0] + " N" : "")
    {
        case "right N": Level.Hold(KeyCode.RightArrow, n); break;
        case "left N": Level.Hold(KeyCode.LeftArrow, n); break;
        // Never released here, so the key stays held in later frames; only its down event is
        // limited to this one.
        case "up": Input.Press(KeyCode.UpArrow); Level.Frames(1); break;
        case "shoot": level.player.tembax(); Level.Frames(1); break;
        case "look": level.player.btn_mantau_aktif(); Level.Frames(1); break;
        case "unlook": level.player.btn_mantau_off(); Level.Frames(1); break;
        case "wait N": Level.Frames(n); break;
        // continue skips the status line.
        default: System.Console.WriteLine("commands: right N, left N, up, shoot, look, unlook, wait N"); continue;
    }
    var gs = Object.FindObjectOfType<GameSystem>();
    var popup = GameObject.Find("popup");
    string status = $"Char {level.player.transform.position}  skor {gs.Score.text}  nyawa {gs.Nyawa.text}  kamera {GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize}";
    // The popup text is reported only while the popup's animator is in the "start" state.
    if (popup.GetComponent<Animator>().state == "start") status += "  popup: " + popup.GetComponent<Text>().text;
    if (gs.panel_menang.activeSelf) status += "  menang";
    if (gs.panel_kalah.activeSelf) status += "  kalah";
    System.Console.WriteLine(status);
}
