/*
 * Reads and submits scores for a numeric game id over HTTP with WebClient, and exposes two flags
 * for callers to poll. get_highscores starts an async download and sets gettingHighscores. The
 * completion handler parses up to ten name and ten score elements from the returned XML into Names
 * and Score, then clears the flag. send_data posts a form body, with the name and score in the
 * query string, and sets sending until the upload completes.
 */
using System;
using System.Net;
using System.Xml;
using System.IO;

namespace LanneRio.ExtraScreens.highscores
{
    public class HighscoreData
    {
        //Is data being sent?
        public bool sending = false;
        //Is it getting highscores.
        public bool gettingHighscores = false;
        //Highscore names
        public string[] Names = new string[10];
        //Highscore scores.
        public string[] Score = new string[10];
        public HighscoreData()
        {

        }

        public void get_highscores(short Game)
        {
            String receive = "http://www.scores.example/games/silverlightgamesget79865.php?game=" + Game.ToString();
            Uri DataFeed = new Uri(receive);
            WebClient client = new WebClient();
            client.DownloadStringCompleted+= new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
            client.DownloadStringAsync(DataFeed);
            // Callers poll this flag to know when Names and Score have been refilled.
            gettingHighscores = true;
        }

        //Get the top 10 highscores.
        void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // On an error the arrays keep their earlier contents, but the flag is still cleared
            // below, so a poller treats the download as finished.
            if (e.Error == null)
            {
                //Read incoming data.
                StringReader reader = new StringReader( e.Result);
                XmlReader xmlReader = XmlReader.Create(reader);
                int score = 0;
                int name = 0;
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        // Names and scores are counted separately, so the nth name matches the nth
                        // score only if the XML lists them in the same order. Elements past the
                        // tenth are counted but dropped; for example, a twelfth name leaves Names
                        // unchanged.
                        if (xmlReader.Name == "name")
                        {
                            //check how many.
                            if (name < 10)
                            {
                                Names[name] = xmlReader.ReadInnerXml();
                            }
                            name++;
                        }
                        else if (xmlReader.Name == "score")
                        {
                            if (score < 10)
                            {
                                Score[score] = xmlReader.ReadInnerXml();
                            }
                            score++;
                        }

                    }

                }
            }
            gettingHighscores = false;
        }

        public void send_data(short Game, string name, string score)
        {
            WebClient client = new WebClient();
            client.Headers["Content-Type"] = "application/x-www-form-urlencoded";
            client.UploadStringCompleted += new UploadStringCompletedEventHandler(dataCompleted);
            const string template = "passcode={0}";
            var args = string.Format(template, "PASSCODE_PLACEHOLDER");

            // Name and score are escaped so characters such as & or spaces can't split the query.
            // A null value becomes an empty one.
            String sendTo = "http://www.scores.example/games/silverlightgamesubmit89382.php?game=" + Game.ToString() 
                + "&name=" + Uri.EscapeDataString(name ?? string.Empty) + "&score=" + Uri.EscapeDataString(score ?? string.Empty);
            Uri uri = new Uri(sendTo);
            client.UploadStringAsync(uri, "post", args);
            sending = true;
        }

        private void dataCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // Cleared whether the upload succeeded or failed, because the result isn't inspected.
            sending = false;
        }
    }
}
