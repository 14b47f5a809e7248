// Plain stand-in for the duel server (not rebuilt): an in-process room that relays what one player
// sends to the other players in it, tells who is in it, and lets a player leave. Locked rooms are kept
// apart from open ones.
using System.Collections.Generic;

public static class DuelServer
{
    private const int ROOM_SIZE = 2;
    private static readonly List<List<DuelClient>> s_Rooms = new List<List<DuelClient>>();
    private static readonly List<List<DuelClient>> s_LockedRooms = new List<List<DuelClient>>();

    /// <summary>Joins the first room with a free seat among the open or the locked ones, or opens a new one.</summary>
    public static DuelClient Join(string player, bool locked = false)
    {
        List<List<DuelClient>> rooms = locked ? s_LockedRooms : s_Rooms;
        rooms.RemoveAll(r => r.Count == 0);
        List<DuelClient> room = rooms.Find(r => r.Count < ROOM_SIZE);
        if (room == null)
        {
            room = new List<DuelClient>();
            rooms.Add(room);
        }
        DuelClient client = new DuelClient(player, room);
        room.Add(client);
        return client;
    }

    public static void Reset()
    {
        s_Rooms.Clear();
        s_LockedRooms.Clear();
    }
}

public class DuelClient
{
    private readonly List<DuelClient> m_Room;
    private readonly Queue<string> m_Inbox = new Queue<string>();

    public string Player { get; }
    public bool IsIn { get { return m_Room.Contains(this); } }

    internal DuelClient(string player, List<DuelClient> room)
    {
        Player = player;
        m_Room = room;
    }

    /// <summary>The names of the players in the room, this one included.</summary>
    public List<string> Players
    {
        get { return m_Room.ConvertAll(c => c.Player); }
    }

    public void Send(string message)
    {
        if (!IsIn) return;
        foreach (DuelClient other in m_Room)
        {
            if (other != this) other.m_Inbox.Enqueue(message);
        }
    }

    /// <summary>What the others sent since the last call, oldest first.</summary>
    public List<string> Receive()
    {
        List<string> messages = new List<string>(m_Inbox);
        m_Inbox.Clear();
        return messages;
    }

    public void Leave()
    {
        m_Room.Remove(this);
    }
}
