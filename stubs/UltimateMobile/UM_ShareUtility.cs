// Stand-in for Ultimate Mobile's UM_ShareUtility (the phone's mail composer), written for this project; not the vendor's code.
using System;
using System.Collections.Generic;

public static class UM_ShareUtility
{
    public class Mail
    {
        public string Subject;
        public string Body;
        public string Recipient;
    }

    // Every mail the game asked the phone to compose, in order.
    public static readonly List<Mail> SentMails = new List<Mail>();

    public static void SendMail(string subject, string body, string recipients)
    {
        SentMails.Add(new Mail { Subject = subject, Body = body, Recipient = recipients });
        Console.WriteLine("Mail to " + recipients + ": " + subject + " | " + body);
    }
}
