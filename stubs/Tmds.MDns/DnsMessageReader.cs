// Replacement for the part of the Tmds.MDns library that EnduraNetDiscovery.mDnsParse uses
// (the library is not served here): a reader of DNS messages (RFC 1035) with name compression.
// Written from its callers; only the members they call are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Tmds.MDns
{
    public enum RecordType : ushort
    {
        A = 1,
        SRV = 33
    }

    public class Header
    {
        public ushort QuestionCount;
        public ushort AnswerCount;
        public ushort AuthorityCount;
        public ushort AdditionalCount;
        public bool IsResponse;
        public bool IsNoError;
    }

    public class Question
    {
    }

    public class RecordHeader
    {
        public Name Name;
        public RecordType Type;
    }

    public class SrvRecord
    {
        public ushort Port;
        public Name Target;
    }

    /// <summary>
    /// A domain name as its labels; ToString gives them dotted, with the closing dot.
    /// </summary>
    public class Name
    {
        readonly List<string> labels;

        public Name(List<string> labels)
        {
            this.labels = labels;
        }

        /// <summary>The name without its first n labels.</summary>
        public Name SubName(int n)
        {
            return new Name(labels.GetRange(n, labels.Count - n));
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string l in labels)
                sb.Append(l).Append('.');
            return sb.ToString();
        }
    }

    /// <summary>
    /// Reads one message in order: header, questions, then records. A record header moves past
    /// whatever data of the previous record was left unread.
    /// </summary>
    public class DnsMessageReader
    {
        readonly byte[] msg;
        int pos;
        int recordEnd;

        public DnsMessageReader(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            msg = ms.ToArray();
        }

        byte ReadByte()
        {
            if (pos >= msg.Length)
                throw new EndOfStreamException();
            return msg[pos++];
        }

        ushort ReadUInt16()
        {
            return (ushort)((ReadByte() << 8) | ReadByte());
        }

        Name ReadName()
        {
            List<string> labels = new List<string>();
            int p = pos;
            int resume = -1;
            while (true)
            {
                if (p >= msg.Length)
                    throw new EndOfStreamException();
                int len = msg[p];
                if ((len & 0xC0) == 0xC0)
                {
                    if (p + 1 >= msg.Length)
                        throw new EndOfStreamException();
                    int target = ((len & 0x3F) << 8) | msg[p + 1];
                    // A pointer must point back, so a message cannot make the reader loop.
                    if (target >= p)
                        throw new InvalidDataException("bad name pointer");
                    if (resume < 0)
                        resume = p + 2;
                    p = target;
                    continue;
                }
                if (len == 0)
                {
                    p++;
                    break;
                }
                if (p + 1 + len > msg.Length)
                    throw new EndOfStreamException();
                labels.Add(Encoding.UTF8.GetString(msg, p + 1, len));
                p += 1 + len;
            }
            pos = resume >= 0 ? resume : p;
            return new Name(labels);
        }

        public Header ReadHeader()
        {
            Header h = new Header();
            ReadUInt16();                // id
            ushort flags = ReadUInt16();
            h.IsResponse = (flags & 0x8000) != 0;
            h.IsNoError = (flags & 0x000F) == 0;
            h.QuestionCount = ReadUInt16();
            h.AnswerCount = ReadUInt16();
            h.AuthorityCount = ReadUInt16();
            h.AdditionalCount = ReadUInt16();
            recordEnd = pos;
            return h;
        }

        public Question ReadQuestion()
        {
            ReadName();
            ReadUInt16();                // type
            ReadUInt16();                // class
            recordEnd = pos;
            return new Question();
        }

        public RecordHeader ReadRecordHeader()
        {
            if (pos < recordEnd)
                pos = recordEnd;
            RecordHeader rh = new RecordHeader();
            rh.Name = ReadName();
            rh.Type = (RecordType)ReadUInt16();
            ReadUInt16();                // class
            ReadUInt16();                // ttl
            ReadUInt16();
            ushort length = ReadUInt16();
            if (pos + length > msg.Length)
                throw new EndOfStreamException();
            recordEnd = pos + length;
            return rh;
        }

        public IPAddress ReadARecord()
        {
            byte[] a = new byte[4];
            for (int i = 0; i < 4; i++)
                a[i] = ReadByte();
            return new IPAddress(a);
        }

        public SrvRecord ReadSrvRecord()
        {
            SrvRecord r = new SrvRecord();
            ReadUInt16();                // priority
            ReadUInt16();                // weight
            r.Port = ReadUInt16();
            r.Target = ReadName();
            return r;
        }
    }
}
