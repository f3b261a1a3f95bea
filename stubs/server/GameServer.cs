// Stand-in for the game's server: an HTTP server on 127.0.0.1 with the four form-POST paths the
// game calls, answering from a small players file it keeps in its data folder (players.csv, made
// with a few sample players when missing). Settings: GAME_SERVER_PORT (default 3001) and
// GAME_SERVER_DATA (default serverdata/). The newest version it knows and its download address are
// the two lines of version.txt in the data folder (default 1.0).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public sealed class GameServer : IDisposable
{
    public const string Header = "Imei,Name,HeroId,Day,CommonToday,CommonAll,ChallengeToday,ChallengeAll,LastChallenge,BestRank";
    private readonly HttpListener listener = new HttpListener();
    private readonly string folder;
    private readonly Thread loop;

    public static void Main()
    {
        string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        string data = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
        using (var server = new GameServer(int.Parse(string.IsNullOrEmpty(port) ? "3001" : port), string.IsNullOrEmpty(data) ? "serverdata" : data))
        {
            Console.WriteLine("game server on 127.0.0.1:" + server.Port + ", data in " + Path.GetFullPath(server.folder));
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public GameServer(int port, string folder)
    {
        Port = port;
        this.folder = folder;
        Directory.CreateDirectory(folder);
        if (!File.Exists(PlayersFile))
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            File.WriteAllLines(PlayersFile, new[] {
                Header,
                "a1,阿强,0,"  + today + ",5200,18800,3100,9600,"  + today + ",1",
                "a2,小红,5,"  + today + ",4100,22500,2800,7400,"  + today + ",2",
                "a3,大壮,2,"  + today + ",3900,12000,3600,6900,2000-01-01,2",
                "a4,豆豆,7,2000-01-01,0,9900,0,5100,2000-01-01,4",
                "a5,阿花,1,"  + today + ",1500,6400,900,3000,"    + today + ",5" });
        }
        if (!File.Exists(VersionFile))
        {
            File.WriteAllLines(VersionFile, new[] { "1.0", "http://127.0.0.1:" + port + "/tclm.apk" });
        }
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        loop = new Thread(Serve) { IsBackground = true };
        loop.Start();
    }

    public int Port { get; }

    private string PlayersFile => Path.Combine(folder, "players.csv");

    private string VersionFile => Path.Combine(folder, "version.txt");

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                return;
            }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            string answer = Answer(context.Request.Url.AbsolutePath, form);
            context.Response.StatusCode = answer == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "no such path");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    private string Answer(string path, NameValueCollection form)
    {
        switch (path)
        {
            case "/tclmupdate":
                string[] version = File.ReadAllLines(VersionFile);
                return form["Ver"] == version[0] ? "-1" : version[1];
            case "/tclmadvice":
                File.AppendAllLines(Path.Combine(folder, "advice.txt"), new[] { DateTime.Now.ToString("s") + "\t" + form["Imei"] + "\t" + form["Msg"] });
                return "1";
            case "/tclmpaihang":
                return Ranking(form["Time"] == "0", form["ChallengeMode"] == "1", form["Imei"]);
            case "/tclmfindleader":
                return Leader(form["Imei"]);
        }
        return null;
    }

    private sealed class Row
    {
        public string Imei, Name, HeroId, Day, LastChallenge, BestRank;
        public int[] Scores;
    }

    private List<Row> Players()
    {
        return File.ReadAllLines(PlayersFile).Skip(1).Where(l => l.Trim().Length > 0).Select(l => l.Split(',')).Select(c => new Row
        {
            Imei = c[0], Name = c[1], HeroId = c[2], Day = c[3],
            Scores = new[] { int.Parse(c[4]), int.Parse(c[5]), int.Parse(c[6]), int.Parse(c[7]) },
            LastChallenge = c[8], BestRank = c[9]
        }).ToList();
    }

    /// <summary>Which of a row's Scores a list ranks by: CommonToday, CommonAll, ChallengeToday or ChallengeAll.</summary>
    private static int ScoreColumn(bool today, bool challenge)
    {
        return (challenge ? 2 : 0) + (today ? 0 : 1);
    }

    /// <summary>The players with a score in that list, best first; a today list holds only today's players.</summary>
    private List<Row> Ranked(bool today, bool challenge)
    {
        int score = ScoreColumn(today, challenge);
        string day = DateTime.Now.ToString("yyyy-MM-dd");
        return Players().Where(p => p.Scores[score] > 0 && (!today || p.Day == day)).OrderByDescending(p => p.Scores[score]).ToList();
    }

    /// <summary>"myRank,heroId,name,score#rank,heroId,name,score@...": the caller's part is empty when the caller is not listed.</summary>
    private string Ranking(bool today, bool challenge, string imei)
    {
        int score = ScoreColumn(today, challenge);
        List<Row> ranked = Ranked(today, challenge);
        Func<Row, string> entry = p => (ranked.IndexOf(p) + 1) + "," + p.HeroId + "," + p.Name + "," + p.Scores[score];
        Row me = ranked.FirstOrDefault(p => p.Imei == imei);
        return (me == null ? "" : entry(me)) + "#" + string.Join("@", ranked.Take(15).Select(entry));
    }

    /// <summary>
    /// "leaderHeroId#topName,topScore#days,hours,minutes,seconds#myRank#bestRank#isFree": the leader is
    /// the week's best challenge player, the time is what is left of the week (it ends on Monday at
    /// midnight), and the entry is free when the caller has not played the challenge today. Empty
    /// when nobody has played the challenge.
    /// </summary>
    private string Leader(string imei)
    {
        List<Row> ranked = Ranked(false, true);
        if (ranked.Count == 0)
        {
            return "";
        }
        DateTime now = DateTime.Now;
        TimeSpan left = now.Date.AddDays(((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7 + (now.DayOfWeek == DayOfWeek.Monday ? 7 : 0)) - now;
        Row me = Players().FirstOrDefault(p => p.Imei == imei);
        int rank = ranked.FindIndex(p => p.Imei == imei) + 1;
        string best = me == null ? "-" : rank > 0 && rank < int.Parse(me.BestRank) ? rank.ToString() : me.BestRank;
        bool free = me == null || me.LastChallenge != now.ToString("yyyy-MM-dd");
        return ranked[0].HeroId + "#" + ranked[0].Name + "," + ranked[0].Scores[3]
            + "#" + left.Days + "," + left.Hours + "," + left.Minutes + "," + left.Seconds
            + "#" + (rank > 0 ? rank.ToString() : "-") + "#" + best + "#" + (free ? "1" : "0");
    }

    public void Dispose()
    {
        listener.Close();
    }
}
