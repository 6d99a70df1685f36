/*
 * Builds, sends and parses binary messages. A header holds the message type, request number, flag
 * bits and session reference, and a growable byte buffer of fields follows it. A message starts
 * writable: the Append overloads put values at pos and grow the buffer as needed. Setting Readable
 * flips it so the Read methods consume from pos up to the content length, and fields must be read
 * back in the order they were appended. Write and Read move whole messages over a Stream, and
 * Compress and Decompress swap the buffer for a deflated copy. The slot, variant, object and
 * serialised forms add tags or length prefixes on top of the basic Append and Read pairs.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;
using Ixdevex.UI;

namespace Ixdevex {
  [Serializable]
  public class Message {
    /// <summary>
    /// Used only by ReadMessage, whose object initializer assigns every field itself.
    /// </summary>
    private Message() { }

    /// <summary>
    /// Starts writable with a 500-byte buffer, which CheckCapacity enlarges as fields are appended.
    /// </summary>
    public Message(MessageType messageType)
      : this(messageType, initialCapacity) {
    }

    public Message(MessageType messageType, int capacity) {
      // The requested size is checked against Settings.MessageMaxLength before any buffer is
      // allocated.
      if (capacity > Settings.MessageMaxLength)
        throw new IxdevexNetException("Specified capacity exceeds maximum");
      this.messageType = messageType;
      this.capacity = capacity;
      // New outgoing messages are tied to whichever session is active when they are built.
      this.sessionRef = new Reference(Session.ActiveSession);
      this.data = new byte[capacity];
      this.readable = false;
      this.pos = 0;
    }

    /// <summary>
    /// Wraps the given array as the message body without copying it, ready for reading from offset
    /// zero and with no session.
    /// </summary>
    public Message(MessageType messageType, byte[] data) {
      this.messageType = messageType;
      this.data = data;
      this.capacity = data.Length;
      this.sessionRef = Reference.Empty;
      this.readable = true;
      this.pos = 0;
    }

    /// <summary>
    /// Reads the rest of the header in the order Write emits it after the type: length, request
    /// number, flags byte, reserved byte, session reference, then exactly length body bytes.
    /// </summary>
    private Message(MessageType messageType, Stream stream) {
      this.messageType = messageType;
      if (!ReadInt32(stream, out this.capacity))
        throw new IxdevexNetException("Missing message length in stream");
      if (this.capacity > Settings.MessageMaxLength)
        throw new IxdevexNetException("Message length in stream exceeds maximum");
      if (!ReadInt32(stream, out this.requestNumber))
        throw new IxdevexNetException("Missing request number in stream");
      // If the stream has ended, ReadByte returns -1, which the Flags setter rejects as an
      // incorrect flags byte.
      this.Flags = stream.ReadByte();
      if (stream.ReadByte() < 0)
        throw new IxdevexNetException("Missing reserved byte in stream");
      this.sessionRef = Reference.ReadFromStream(stream);
      this.data = new byte[capacity];
      // A stream that ends before the declared number of body bytes arrive makes this throw rather
      // than return a short message.
      if (!FillFromStream(this.data, stream))
        throw new IxdevexNetException("Message has missing data");
      this.readable = true;
      this.pos = 0;
    }

    // Read a message from a stream. Returns null on end of stream.
    public static Message Read(Stream stream) {
      if (!stream.CanRead) throw new IxdevexNetException("Cannot read from message Stream.");
      int tmp;
      // Null is returned when the stream ends before all four type bytes arrive; a stream ending
      // later inside the header or body throws instead.
      if (!ReadInt32(stream, out tmp)) return null;
      // Only the low byte of the type integer is kept, so the three upper bytes are ignored, and
      // the result must lie between 1 and MessageType.TopValue.
      tmp &= byteMask;
      MessageType messageType = (MessageType)tmp;
      if (messageType <= 0 || messageType > MessageType.TopValue)
        throw new IxdevexNetException("Invalid message type in message Stream.");
      Message result = new Message(messageType, stream);
      return result;
    }

    // Write message to a stream
    public void Write(Stream stream) {
      if (!stream.CanWrite)
        throw new IxdevexNetException("Cannot write to message Stream.");
      WriteInt32(stream, (int)this.messageType);
      // The length field is pos, the number of bytes appended while the message is writable, and
      // only that many body bytes follow.
      WriteInt32(stream, this.pos);
      WriteInt32(stream, this.requestNumber);
      stream.WriteByte((byte)Flags);
      stream.WriteByte((byte)0);
      this.sessionRef.AppendToStream(stream);
      stream.Write(this.data, 0, this.pos);
    }

    /// <summary>
    /// Default buffer size for the single-argument constructor.
    /// </summary>
    private const int initialCapacity = 500;

    /// <summary>
    /// Packs the three booleans into one byte: bit 0 is response, bit 1 is synchronous, bit 2 is
    /// compressed, so a compressed response is 1 + 4 = 5.
    /// </summary>
    private int Flags {
      get {
        return (this.isResponse ? 1 : 0) + (this.synchronous ? 2 : 0) + (this.compressed ? 4 : 0);
      }
      set {
        // Only values 0 through 7 are accepted, since anything higher would set bits with no
        // meaning here.
        if (value < 0 || value > 7) 
          throw new IxdevexNetException("Incorrect flags byte");
        this.isResponse = (value & 1) > 0;
        this.synchronous = (value & 2) > 0;
        this.compressed = (value & 4) > 0;
      }
    }

    public int Length {
      // Total size on the wire: the fixed header plus the content length, which is capacity when
      // readable and pos when writable.
      get { return overhead + (readable ? this.capacity : this.pos); }
    }

    internal MessageType MessageType { get { return this.messageType; } }

    // True when new unsent messages have been formatted for writing
    internal bool Readable {
      get { return this.readable; }
      // Switches between the two meanings of pos and capacity. For example, after writing 30 bytes
      // into a 500-byte buffer pos is 30 and capacity 500; setting true gives capacity 30 and pos
      // 0; setting false again gives pos 30 and capacity 500, so appending resumes at the end.
      // Setting true on an already readable message only rewinds pos to zero.
      set {
        if (value) {
          if (!this.readable)
            this.capacity = this.pos;  // set readable length to actual length
          this.pos = 0;
        }
        else if (this.readable && !value) {
          this.pos = capacity;
          this.capacity = this.data.Length;  // set writeable capacity to overall capacity
        }
        this.readable = value;
      }
    }

    internal bool IsResponse { get { return this.isResponse; } set { this.isResponse = value; } }

    internal bool IsRequest { get { return !this.isResponse; } }

    internal int RequestNumber { get { return this.requestNumber; } set { this.requestNumber = value; } }

    internal Session Session {
      get {
        // An empty reference means no session; this covers messages built from a raw byte array.
        if (this.sessionRef == Reference.Empty) return null;
        if (ExecutionContext.IsViewer) 
          return Session.FindRunningSession(this.sessionRef);
        // Outside the viewer, the session reference is dereferenced only once Internet reports it
        // is initialised; before that the result is null.
        return Internet.Initialised ? (Session)this.sessionRef.DeReference(null) : null;
      }
      set { this.sessionRef = new Reference(value); }
    }

    internal long MessageIndex {
      get { return ((sessionRef.ObjectNumber & 0x7fffffff) << 32) + requestNumber; }
    }

    internal long SessionObjectNumber { get { return sessionRef.ObjectNumber; } }

    // Hint added for envelope processing - set to true if the sender is waiting synchronously
    internal bool Synchronous { get { return synchronous; } set { this.synchronous = value; } }

    // Whether message is to be compressed
    internal bool Compressed { get { return this.compressed; } }

    internal object Context { get { return this.context; } set { context = value; }  }

    // returns true if message is to do with Sessions - false for Ping and create session
    internal bool IsForSession {
      get {
        return this.messageType != MessageType.CreateSession &&
               this.messageType != MessageType.Ping;
      }
    }

    /// <summary>
    /// The response carries the same request number and session reference as the request it
    /// answers.
    /// </summary>
    internal void SetAsResponseTo(Message request) {
      this.isResponse = true;
      this.requestNumber = request.requestNumber;
      this.sessionRef = request.sessionRef;
    }

    /// <summary>
    /// Reversing on big-endian hosts makes every stream integer little-endian, matching the byte
    /// order the in-buffer Append(int) writes with shifts.
    /// </summary>
    internal static void WriteInt32(Stream stream, int value) {
      Byte[] bytes = BitConverter.GetBytes(value);
      if (isBigEndian) Array.Reverse(bytes);
      stream.Write(bytes, 0, 4);
    }

    // Returns false on end of stream
    internal static bool ReadInt32(Stream stream, out int value) {
      Byte[] bytes = new Byte[4];
      // A stream that ends partway through the four bytes also reports false.
      if (!FillFromStream(bytes, stream)) {
        value = 0;
        return false;
      }
      if (isBigEndian) Array.Reverse(bytes);
      value = BitConverter.ToInt32(bytes, 0);
      return true;
    }

    internal static void WriteInt64(Stream stream, long value) {
      Byte[] bytes = BitConverter.GetBytes(value);
      if (isBigEndian) Array.Reverse(bytes);
      stream.Write(bytes, 0, 8);
    }

    internal static bool ReadInt64(Stream stream, out long value) {
      Byte[] bytes = new Byte[8];
      if (!FillFromStream(bytes, stream)) {
        value = 0L;
        return false;
      }
      if (isBigEndian) Array.Reverse(bytes);
      value = BitConverter.ToInt64(bytes, 0);
      return true;
    }

    /// <summary>
    /// Loops because Stream.Read may return fewer bytes than requested; a zero count means the
    /// stream has ended, and the buffer is then left partly filled.
    /// </summary>
    private static bool FillFromStream(Byte[] buffer, Stream stream) {
      int toRead = buffer.Length;
      int pos = 0;
      while (toRead > 0) {
        int count = stream.Read(buffer, pos, toRead);
        if (count == 0)
          return false;
        pos += count;
        toRead -= count;
      }
      return true;
    }

    /// <summary>
    /// Appending is refused while the message is readable or compressed, so writes can only happen
    /// in writable mode on raw content.
    /// </summary>
    private void CheckCapacity(int required) {
      if (this.readable || this.compressed)
        throw new InvalidOperationException("Cannot write to Message");
      int newCount = this.pos + required;
      if (newCount > Settings.MessageMaxLength)
        throw new IxdevexNetException("Required message capacity exceeds maximum");
      // Uses >= so a write that exactly fills the buffer still grows it. Example: capacity 500,
      // pos 498, four bytes required gives newCount 502 and a new size of max(752, 1000) = 1000,
      // with the old contents copied across.
      if (newCount >= this.capacity) {  // Expand it a bit (250 bytes or double)
        int newCapacity = Math.Max(newCount + 250, this.capacity * 2);
        Byte[] newArray = new Byte[newCapacity];
        this.data.CopyTo(newArray, 0);
        this.data = newArray;
        this.capacity = newCapacity;
      }
    }

    /// <summary>
    /// In read mode capacity is the content length, so with 30 bytes and pos at 28, reading four
    /// bytes needs 32 and throws.
    /// </summary>
    private void CheckAvailable(int required) {
      if (!this.readable || this.compressed)
        throw new InvalidOperationException("Cannot read from Message");
      int newCount = this.pos + required;
      if (newCount > this.capacity) 
        throw new IxdevexNetException("Insufficient data available in message");
    }

    /// <summary>
    /// Header bytes added by Write: three four-byte integers and two single bytes make 14, and the
    /// session reference supplies the other 8.
    /// </summary>
    private const int overhead = 22;

    private MessageType messageType;
    /// <summary>
    /// Write cursor while writable, read cursor while readable.
    /// </summary>
    private int pos;
    private int requestNumber;
    private bool isResponse;
    private bool synchronous;
    private bool compressed;
    private Reference sessionRef;

    private Byte[] data;
    /// <summary>
    /// Buffer size while writable, content length while readable; see Readable.
    /// </summary>
    private int capacity;
    private bool readable;
    /// <summary>
    /// Caller-attached value that is not written by Write or Append(Message).
    /// </summary>
    private object context;

    private static Encoding encoding = new UTF8Encoding();

    // Crude temporary fix for endian-ness for byte arrays (string, decimal and date)
    private static bool isBigEndian = !BitConverter.IsLittleEndian;

    /// <summary>
    /// Each member's ordinal is the tag byte AppendVariant writes, so members can only be added
    /// after Null without changing existing tags.
    /// </summary>
    private enum VariantType : byte {
      Boolean, Byte, Char, Int16, Int32, Int64, Single, Double, Decimal, DateTime, String,
      IClassified, IReference, Bytes, Font, Color, Image, Credentials, Object, Null
    }

    private const int byteMask = 0xff;

    /// <summary>
    /// Skips four bytes for a length that FillLengthField writes once the value is known; the next
    /// Append's capacity check covers the gap because it measures from the advanced pos.
    /// </summary>
    private int ReserveLengthField() {
      int p = this.pos;
      this.pos += 4;
      return p;
    }

    /// <summary>
    /// Writes the byte count between the reserved field and the current pos back into the field,
    /// then restores pos. Example: slot string "ab" writes a one-byte flag, a four-byte count and
    /// two bytes, so the field gets 7.
    /// </summary>
    private void FillLengthField(int lengthPos) {
      int length = this.pos - lengthPos - 4;
      int currentPos = this.pos;
      this.pos = lengthPos;
      this.Append(length);
      this.pos = currentPos;
    }

    #region append / read methods

    /// <summary>
    /// True while unread bytes remain when reading, or while buffer space remains when writing.
    /// </summary>
    public bool HasAvailable { get { return this.pos < this.capacity; } }

    public void SkipBytes(int toSkip) {
      CheckAvailable(toSkip);
      this.pos += toSkip;
    }

    /// <summary>
    /// Stored as one byte, 1 or 0.
    /// </summary>
    public void Append(bool value) {
      Append((byte)(value ? 1 : 0));
    }

    /// <summary>
    /// Every slot form writes the slot number and then the value's byte count as a four-byte
    /// integer, so a reader can skip a slot it does not know.
    /// </summary>
    public void Append(int slot, bool value) {
      Append(slot);
      Append(1);
      Append(value);
    }

    public bool ReadBoolean() {
      CheckAvailable(1);
      // Any byte other than 1 reads back as false.
      return  this.data[this.pos++] == 1;
    }

    public void Append(byte value) {
      CheckCapacity(1);
      this.data[this.pos++] = value;
    }

    public void Append(int slot, byte value) {
      Append(slot);
      Append(1);
      Append(value);
    }

    public byte ReadByte() {
      CheckAvailable(1);
      return this.data[this.pos++];
    }

    public void Append(char value) {
      // Written as two bytes, low byte first, using shifts so the layout does not depend on the
      // host.
      CheckCapacity(2);
      int x = (int)value;
      this.data[this.pos++] = (byte)(x & byteMask);
      this.data[this.pos++] = (byte)((x >> 8) & byteMask);
    }

    public void Append(int slot, char value) {
      Append(slot);
      Append(2);
      Append(value);
    }

    public char ReadChar() {
      CheckAvailable(2);
      byte low = this.data[this.pos++];
      byte high = this.data[this.pos++];
      return (char)(low + (high << 8));
    }

    public void Append(short value) {
      CheckCapacity(2);
      this.data[this.pos++] = (byte)(value & byteMask);
      this.data[this.pos++] = (byte)((value >> 8) & byteMask);
    }

    public void Append(int slot, short value) {
      Append(slot);
      Append(2);
      Append(value);
    }

    public short ReadInt16() {
      CheckAvailable(2);
      byte low = this.data[this.pos++];
      byte high = this.data[this.pos++];
      // The cast to short restores the sign: -2 arrives as 0xFE, 0xFF, which sums to 0xFFFE and
      // casts back to -2.
      return (short)(low + (high << 8));
    }

    /// <summary>
    /// Little-endian by shifts; ReadInt32 reassembles the bytes in the same order.
    /// </summary>
    public void Append(int value) {
      CheckCapacity(4);
      this.data[this.pos++] = (byte)(value & byteMask);
      this.data[this.pos++] = (byte)((value >> 8) & byteMask);
      this.data[this.pos++] = (byte)((value >> 16) & byteMask);
      this.data[this.pos++] = (byte)((value >> 24) & byteMask);
    }

    public void Append(int slot, int value) {
      Append(slot);
      Append(4);
      Append(value);
    }

    public int ReadInt32() {
      CheckAvailable(4);
      byte b1 = this.data[this.pos++];
      byte b2 = this.data[this.pos++];
      byte b3 = this.data[this.pos++];
      byte b4 = this.data[this.pos++];
      // Shifting the top byte by 24 puts it into the sign bit, so negative values come back
      // unchanged.
      int i = b1 + (b2 << 8) + (b3 << 16) + (b4 << 24);
      return i;
    }

    public void Append(long value) {
      CheckCapacity(8);
      this.data[this.pos++] = (byte)(value & byteMask);
      this.data[this.pos++] = (byte)((value >> 8) & byteMask);
      this.data[this.pos++] = (byte)((value >> 16) & byteMask);
      this.data[this.pos++] = (byte)((value >> 24) & byteMask);
      this.data[this.pos++] = (byte)((value >> 32) & byteMask);
      this.data[this.pos++] = (byte)((value >> 40) & byteMask);
      this.data[this.pos++] = (byte)((value >> 48) & byteMask);
      this.data[this.pos++] = (byte)((value >> 56) & byteMask);
    }

    public void Append(int slot, long value) {
      Append(slot);
      Append(8);
      Append(value);
    }

    public Int64 ReadInt64() {
      CheckAvailable(8);
      // Each byte is held as Int64 so that the shifts of 32 and above act on 64 bits.
      Int64 b1 = this.data[this.pos++];
      Int64 b2 = this.data[this.pos++];
      Int64 b3 = this.data[this.pos++];
      Int64 b4 = this.data[this.pos++];
      Int64 b5 = this.data[this.pos++];
      Int64 b6 = this.data[this.pos++];
      Int64 b7 = this.data[this.pos++];
      Int64 b8 = this.data[this.pos++];
      Int64 i = b1 + (b2 << 8) + (b3 << 16) + (b4 << 24) + (b5 << 32) + (b6 << 40) + (b7 << 48) + (b8 << 56);
      return i;
    }

    /// <summary>
    /// Reads through ReadInt64, so the same bounds check applies, then rewinds pos by 8 so the
    /// value can be read again.
    /// </summary>
    public Int64 PeekInt64() {
      long result = this.ReadInt64();
      this.pos -= 8;
      return result;
    }

    public void Append(Single value) {
      CheckCapacity(4);
      // BitConverter supplies the four bytes in the host's byte order.
      byte[] buff = BitConverter.GetBytes(value);
      this.data[this.pos++] = buff[0];
      this.data[this.pos++] = buff[1];
      this.data[this.pos++] = buff[2];
      this.data[this.pos++] = buff[3];
    }

    public void Append(int slot, Single value) {
      Append(slot);
      Append(4);
      Append(value);
    }

    public Single ReadSingle() {
      CheckAvailable(4);
      Single result = BitConverter.ToSingle(this.data, this.pos);
      this.pos += 4;
      return result;
    }

    public void Append(double value) {
      // The raw IEEE bits travel as a long, so the bytes are written little-endian by
      // Append(long).
      Append(BitConverter.DoubleToInt64Bits(value));
    }

    public void Append(int slot, double value) {
      Append(slot);
      Append(8);
      Append(value);
    }

    public double ReadDouble() {
      return BitConverter.Int64BitsToDouble(ReadInt64());
    }

    public void Append(decimal value) {
      // Decimal.GetBits gives four integers, the three parts of the 96-bit integer followed by the
      // scale and sign; the whole 16 bytes are reserved before any of them are written.
      int[] bits = Decimal.GetBits(value);
      CheckCapacity(16);
      Append(bits[0]);
      Append(bits[1]);
      Append(bits[2]);
      Append(bits[3]);
    }

    public void Append(int slot, decimal value) {
      Append(slot);
      Append(16);
      Append(value);
    }

    public decimal ReadDecimal() {
      // Array initializer elements are evaluated left to right, so the four integers are read in
      // the order they were appended.
      int[] b = new int[] { ReadInt32(), ReadInt32(), ReadInt32(), ReadInt32() };
      return new Decimal(b);
    }

    public void Append(DateTime value) {
      // ToBinary keeps the DateTime's Kind along with the ticks, and FromBinary restores both.
      Append(value.ToBinary());
    }

    public void Append(int slot, DateTime value) {
      Append(slot);
      Append(8);
      Append(value);
    }

    public DateTime ReadDateTime() {
      return DateTime.FromBinary(ReadInt64());
    }

    // strings start with a non-null flag, then the length as 4 bytes
    public void Append(string value) {
      // Example: "é" is two UTF-8 bytes, giving 01, then 02 00 00 00, then C3 A9; a null string is
      // a single 00 byte.
      bool nonNull = value != null;
      Append(nonNull);
      if (nonNull) {
        int byteCount = encoding.GetByteCount(value);
        CheckCapacity(byteCount + sizeof(int));
        Append(byteCount);
        // Encodes straight into the buffer after the capacity check, then compares the encoder's
        // count with the earlier GetByteCount.
        if (byteCount != encoding.GetBytes(value, 0, value.Length, this.data, this.pos))
          throw new IxdevexNetException("Encoding length mismatch for string");
        this.pos += byteCount;
      }
    }

    /// <summary>
    /// Strings vary in length, so the slot length is backfilled instead of being given up front.
    /// </summary>
    public void Append(int slot, string value) {
      Append(slot);
      int lengthPos = ReserveLengthField();
      Append(value);
      FillLengthField(lengthPos);
    }

    /// <summary>
    /// Null is returned when the flag byte says null; otherwise the byte count is bounds-checked
    /// before decoding.
    /// </summary>
    public string ReadString() {
      if (ReadBoolean()) {
        int byteCount = ReadInt32();
        CheckAvailable(byteCount);
        string result = encoding.GetString(this.data, this.pos, byteCount);
        this.pos += byteCount;
        return result;
      }
      else
        return null;
    }

    public string ReadCoercedString() {
      return ReadString();
    }

    public void Append(IReference value) {
      // A null value is written as the empty reference, so it reads back as Reference.Empty rather
      // than null.
      if (value == null)
        Reference.Empty.SaveToMessage(this);
      else
        value.ToReference().SaveToMessage(this);
    }

    public void Append(int slot, IReference value) {
      Append(slot);
      // Eight is the byte count declared for every slot reference.
      Append(8);
      Append(value);
    }

    public Reference ReadIReference() {
      return Reference.ReadFromMessage(this);
    }

    // Return what was read, but put the read position back
    public Reference PeekIReference() {
      return Reference.PeekFromMessage(this);
    }

    public void Append(byte[] value) {
      bool nonNull = value != null;
      Append(nonNull);
      if (nonNull) {
        int arrLength = value.Length;
        CheckCapacity(arrLength + sizeof(int));
        Append(arrLength);
        // The array is copied into the buffer, so later changes to the caller's array do not alter
        // the message.
        Array.Copy(value, 0, this.data, this.pos, arrLength);
        this.pos += arrLength;
      }
    }

    public void Append(int slot, byte[] value) {
      Append(slot);
      int lengthPos = ReserveLengthField();
      Append(value);
      FillLengthField(lengthPos);
    }

    public byte[] ReadBytes() {
      if (ReadBoolean()) {
        int byteCount = ReadInt32();
        CheckAvailable(byteCount);
        byte[] result = new byte[byteCount];
        Array.Copy(this.data, this.pos, result, 0, byteCount);
        this.pos += byteCount;
        return result;
      }
      else
        return null;
    }

    /// <summary>
    /// An empty font is written as a single false flag; otherwise its ToString text goes out as a
    /// string and ReadPFont passes it to the PFont constructor.
    /// </summary>
    public void Append(PFont value) {
      bool nonNull = !value.IsEmpty;
      Append(nonNull);
      if (nonNull) {
        Append(value.ToString());
      }
    }

    public void Append(int slot, PFont value) {
      Append(slot);
      int lengthPos = ReserveLengthField();
      Append(value);
      FillLengthField(lengthPos);
    }

    public PFont ReadPFont() {
      // A false flag yields PFont.Empty rather than null.
      return ReadBoolean() ? new PFont(ReadString()) : PFont.Empty;
    }

    public void Append(PColor value) {
      // The colour travels as the 64-bit value from ToLong and is rebuilt from it by the PColor
      // constructor.
      Append(value.ToLong());
    }

    public void Append(int slot, PColor value) {
      Append(slot);
      Append(8);
      Append(value);
    }

    public PColor ReadPColor() {
      return new PColor(ReadInt64());
    }

    /// <summary>
    /// An empty image is a single false flag; otherwise the image's byte array follows with its own
    /// null flag and length.
    /// </summary>
    public void Append(PImage value) {
      bool nonNull = !value.IsEmpty;
      Append(nonNull);
      if (nonNull) {
        Append(value.ToByteArray());
      }
    }

    public void Append(int slot, PImage value) {
      Append(slot);
      int lengthPos = ReserveLengthField();
      Append(value);
      FillLengthField(lengthPos);
    }

    public PImage ReadPImage() {
      return ReadBoolean() ? new PImage(ReadBytes()) : new PImage(null);
    }

    /// <summary>
    /// Writes a tag byte from VariantType and then the value in its own encoding. The tests run in
    /// order, so a value that is both IClassified and IReference is written as IClassified. Any
    /// type not listed falls through to BinaryFormatter serialisation.
    /// </summary>
    public void AppendVariant(object value) { 
      if (value == null)
        Append((byte)VariantType.Null);
      else if (value is string) {
        Append((byte)VariantType.String);
        Append((string)value);
      }
      else if (value is Int32) {
        Append((byte)VariantType.Int32);
        Append((Int32)value);
      }
      else if (value is IClassified) {
        Append((byte)VariantType.IClassified);
        AppendIClassified((IClassified)value);
      }
      else if (value is IReference) {
        Append((byte)VariantType.IReference);
        Append((IReference)value);
      }
      else if (value is DateTime) {
        Append((byte)VariantType.DateTime);
        Append((DateTime)value);
      }
      else if (value is Boolean) {
        Append((byte)VariantType.Boolean);
        Append((bool)value);
      }
      else if (value is Byte) {
        Append((byte)VariantType.Byte);
        Append((Byte)value);
      }
      else if (value is Char) {
        Append((byte)VariantType.Char);
        Append((char)value);
      }
      else if (value is Int16) {
        Append((byte)VariantType.Int16);
        Append((Int16)value);
      }
      else if (value is Int64) {
        Append((byte)VariantType.Int64);
        Append((Int64)value);
      }
      else if (value is Single) {
        Append((byte)VariantType.Single);
        Append((Single)value);
      }
      else if (value is Double) {
        Append((byte)VariantType.Double);
        Append((Double)value);
      }
      else if (value is Decimal) {
        Append((byte)VariantType.Decimal);
        Append((Decimal)value);
      }
      else if (value is byte[]) {
        Append((byte)VariantType.Bytes);
        Append((byte[])value);
      }
      else if (value is PFont) {
        Append((byte)VariantType.Font);
        Append((PFont)value);
      }
      else if (value is PColor) {
        Append((byte)VariantType.Color);
        Append((PColor)value);
      }
      else if (value is PImage) {
        Append((byte)VariantType.Image);
        Append((PImage)value);
      }
      else if (value is Credentials) {
        Append((byte)VariantType.Credentials);
        ((Credentials)value).AppendToMessage(this);
      }
      else {
        Append((byte)VariantType.Object);
        AppendSerialised(value);
      }
    }

    public void AppendVariant(int slot, object value) {
      Append(slot);
      int lengthPos = ReserveLengthField();
      AppendVariant(value);
      FillLengthField(lengthPos);
    }

    public object ReadVariant() { // Careful to order sync with reordering of enum
      // An unknown tag returns null just as the Null tag does, and it leaves pos after the tag
      // byte.
      switch ((VariantType)ReadByte()) {
        case VariantType.Boolean:     return ReadBoolean();
        case VariantType.Byte:        return ReadByte();
        case VariantType.Char:        return ReadChar();
        case VariantType.Int16:       return ReadInt16();
        case VariantType.Int32:       return ReadInt32();
        case VariantType.Int64:       return ReadInt64();
        case VariantType.Single:      return ReadSingle();
        case VariantType.Double:      return ReadDouble();
        case VariantType.Decimal:     return ReadDecimal();
        case VariantType.DateTime:    return ReadDateTime();
        case VariantType.String:      return ReadString();
        case VariantType.IClassified: return ReadIClassified();
        case VariantType.IReference:  return ReadIReference();
        case VariantType.Bytes:       return ReadBytes();
        case VariantType.Font:        return ReadPFont();
        case VariantType.Color:       return ReadPColor();
        case VariantType.Image:       return ReadPImage();
        case VariantType.Credentials: return Credentials.ReadFromMessage(this);
        case VariantType.Object:      return ReadSerialised();
        case VariantType.Null:        return null;
        default: return null;
      }
    }

    public void AppendObject(Persistent obj) {
      bool isNone = obj == null;
      bool isEmpty = !isNone && obj.IsEmpty;
      // The state byte lets the reader tell a missing object from an empty one before any class
      // data is read.
      byte objectState = isNone ? (byte)0 : isEmpty ? (byte)2 : (byte)1; // None | NonEmpty | Empty
      Append(objectState);
      if (!isNone) {  
        // The Choice flag comes before the class reference; the reader then uses
        // Choice.ItsObjectClass directly instead of resolving the reference.
        Append(obj.Class == Choice.ItsObjectClass);
        Append(obj.Class);
        if (!isEmpty)
          obj.SaveToMessage(this);
      }
    }

    public void AppendObject(int slot, Persistent obj) {
      Append(slot);
      int lengthPos = ReserveLengthField();
      AppendObject(obj);
      FillLengthField(lengthPos);
    }

    public Persistent ReadObject() {
      return ReadObject(true, null, null, null, false);
    }

    public Persistent ReadObject(bool checkCache, Persistent parentObj) {
      return ReadObject(checkCache, null, parentObj, null, false);
    }

    public Persistent ReadObject(bool checkCache, Persistent existing, Persistent parentObj) {
      return ReadObject(checkCache, existing, parentObj, null, false);
    }

    // Reads an object from a message. checkCache indicates that attempt will be made to get the object from cache.
    // If setModified is true then the write-state is set on the target object 
    internal Persistent ReadObject(bool checkCache, Persistent existing, Persistent parentObj, Dictionary<Reference, Persistent> nodeMap, bool setModified) {
      // Resolves the class by the Choice flag, then the optional nodeMap, then dereferencing; an
      // empty object comes back as the class's EmptyObject. For a full object the instance is, in
      // order of preference, the caller's existing object, a provisional pool entry, or a cache
      // hit when checkCache is set and the class has UseCache. A found instance is refilled from
      // the message; otherwise a new one is created through the class's factory.
      byte objectState = ReadByte();
      bool isNone = objectState == 0;
      bool isEmpty =  objectState == 2;
      if (isNone)
        return null;   // Deal with this special case
      bool objectIsChoice = this.ReadBoolean();
      Reference objectClassRef = this.ReadIReference();
      ObjectClass readClass = null;
      if (objectIsChoice)
        readClass = Choice.ItsObjectClass;
      else if (nodeMap != null) {
        Persistent lookupObj;
        if (nodeMap.TryGetValue(objectClassRef, out lookupObj))
          readClass = (ObjectClass)lookupObj;
      }
      if (readClass == null)
        readClass = (ObjectClass)objectClassRef.DeReference(null);
      if (isEmpty)
        return readClass.EmptyObject;
      // Read all the IDs and dispose of them where not needed
      Reference objectRef = this.ReadIReference();
      Reference thisParentRef = this.ReadIReference();
      // An explicit parentObj overrides the parent reference carried in the message.
      IReference hintedParent = parentObj == null ? thisParentRef : (IReference)parentObj;

      bool isProvisional = objectRef.IsProvisional;
      Persistent result = null;
      bool isCacheMiss = false;
      bool isViewerLookupMiss = false;

      if (existing != null)
        result = existing;
      else if (isProvisional) {
        result = ProvisionalPool.DeReference(objectRef, false);
        // Only in the viewer is a provisional miss recorded, so the new object is added to
        // ProvisionalPool below.
        isViewerLookupMiss = result == null && ExecutionContext.IsViewer;
      }
      else if (checkCache && readClass.ClassFlagSet.AllSet(FlagSet.UseCache)) {
        result = ObjectCache.Lookup(objectRef);
        isCacheMiss = result == null;
      }
      if (result == null)
        result = CreateFromMsg(readClass, this, objectRef, hintedParent);
      else {
        int oldVersion = result.VersionNumber;
        // SetModified is called before the fill so that the new values are applied as a change to
        // the object.
        if (setModified)
          result.SetModified();
        result.FillFromMessage(this);
        result.OnModified();
      }
      if (isCacheMiss)  // the result could be different if another thred was faster
        result = ObjectCache.Add(result);  // in that case, result will be the same, the clone will be discarded
      if (isViewerLookupMiss)
        ProvisionalPool.Include(result);
        
      return result;
    }

    /// <summary>
    /// A null factory triggers one load of the class's package model, followed by one retry; if it
    /// is still null an InvalidOperationException is thrown.
    /// </summary>
    private Persistent CreateFromMsg(ObjectClass oc, Message message, Reference thisObj, IReference parentObj) {
      CreateFromMessage create = oc.CreateFromMsg;
      if (create == null) {
        // Load the model - it should then be correct
        oc.ParentPackage.Model.Load();
        create = oc.CreateFromMsg;
        if (create == null)
          throw new InvalidOperationException("Could not load model for " + oc.Name);
      }
      return create(message, thisObj, parentObj);
    }

    /// <summary>
    /// Uses one of three forms after the null flag. A collection is sent as its parent reference
    /// and slot, and the reader fetches it from the parent's member. A persisted object is sent as
    /// a reference only. Anything else is written in full through AppendObject.
    /// </summary>
    public void AppendIClassified(IClassified value) {
      bool isNotNull = value != null;
      Append(isNotNull);
      if (isNotNull) {
        bool isCollection = value is IIxdevexList;
        Append(isCollection);
        if (isCollection) {
          IIxdevexList pc = value as IIxdevexList;
          Append(pc.Parent);
          Append(pc.Slot);
        }
        else {
          Persistent op = value as Persistent;
          bool isSaved = op.IsPersisted;
          Append(isSaved);
          if (isSaved)
            Append(op);
          else {  // encapsulate with 'Empty' flag
            AppendObject(op);
          }
        }
      }
    }

    public void AppendIClassified(int slot, IClassified value) {
      Append(slot);
      int lengthPos = ReserveLengthField();
      AppendIClassified(value);
      FillLengthField(lengthPos);
    }

    // result is null, persistent item or encapsulated item with empty flag
    public IClassified ReadIClassified() {
      if (!ReadBoolean())
        return null;
      bool isCollection = ReadBoolean();
      if (isCollection) {
        // The collection is not rebuilt from the message; it is looked up as the parent's member
        // at the given slot.
        Persistent parent = this.ReadIReference().DeReference(null);
        int slot = this.ReadInt32();
        return (IClassified)parent.GetMemberValue(slot);
      }
      else {
        bool isRef = ReadBoolean();
        if (isRef)
          return this.ReadIReference().DeReference(null);
        else {
          // Read it inline - object won't be in the cache
          Persistent item = this.ReadObject(false, (Persistent)null);
          return item;
        }
      }
    }

    /// <summary>
    /// The serialised bytes go through Append(byte[]), so the stream carries this method's flag
    /// followed by the array's own flag and length.
    /// </summary>
    internal void AppendSerialised(object value) {
      bool isNotNull =  value != null;
      Append(isNotNull);
      if (isNotNull) {
        BinaryFormatter ser = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        ser.Serialize(ms, value);
        Append(ms.ToArray());
      }
    }

    internal void AppendSerialised(int slot, object value) {
      Append(slot);
      int lengthPos = ReserveLengthField();
      AppendSerialised(value);
      FillLengthField(lengthPos);
    }

    internal object ReadSerialised() {
      if (!ReadBoolean())
        return null;
      MemoryStream ms = new MemoryStream(ReadBytes());
      BinaryFormatter ser = new BinaryFormatter();
      // Deserialize builds only the types this binder returns, and the binder throws for every
      // other type.
      ser.Binder = new ValueTypeBinder();
      return ser.Deserialize(ms);
    }

    // The bytes come from a peer: only enums, strings and the framework's value types are made from them
    private class ValueTypeBinder : System.Runtime.Serialization.SerializationBinder {
      public override Type BindToType(string assemblyName, string typeName) {
        // Because && binds tighter than ||, enums and string pass from any assembly, while other
        // value types must come from the core library; a name that cannot be resolved is rejected.
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !(type.IsEnum || type == typeof(string) || type.IsValueType && type.Assembly == typeof(object).Assembly))
          throw new IxdevexNetException("Serialised type not allowed: " + typeName);
        return type;
      }
    }

    /// <summary>
    /// Embeds a whole message, including its buffer and read or write state; ReadMessage reads the
    /// fields back in this order. The context value is not written.
    /// </summary>
    internal void Append(Message value) {
      bool isNotNULL = value != null;
      Append(isNotNULL);
      if (isNotNULL) {
        Append((int)value.messageType);
        Append(value.pos);
        Append(value.requestNumber);
        Append(value.Flags);
        Append(value.capacity);
        Append(value.readable);
        Append(value.data);      
        Append(value.sessionRef);
      }
    }

    internal Message ReadMessage() {
      if (!ReadBoolean())
        return null;
      // Object initializer assignments run in textual order, matching the order Append(Message)
      // writes; assigning Flags checks that it lies between 0 and 7.
      return new Message{ 
        messageType = (MessageType)ReadInt32(),
        pos = ReadInt32(),
        requestNumber = ReadInt32(),
        Flags = ReadInt32(),
        capacity = ReadInt32(),
        readable = ReadBoolean(),
        data = ReadBytes(),
        sessionRef = ReadIReference()
      };
    }
    #endregion

    public override string ToString() {
      string sync = synchronous ? "Sync" : String.Empty;
      string r =  isResponse ? "Resp" : String.Empty;
      string s = this.sessionRef == Reference.Empty ? String.Empty : this.sessionRef.ObjectNumber.ToString();
      // Argument 0, the message type, is printed last, after the sync and response markers, the
      // request number, the session number and the total length.
      return String.Format(" {1,4} {2,4}#{3,-4} S:{4,-4} L:{5,-7}  {0}", this.messageType, sync, r, this.requestNumber, s, Length);
    }

    #region Compression and cloning

    /// <summary>
    /// Deflates the first pos bytes and replaces the buffer with a four-byte original length
    /// followed by the deflated bytes. Example: 1000 bytes compressing to 300 give a 304-byte
    /// buffer beginning with 1000. Afterwards pos and capacity are both 304, so Write sends the
    /// whole buffer, while appending is refused because the message is compressed.
    /// </summary>
    public void Compress() {
      if (this.compressed)
        throw new InvalidOperationException("Message already compressed");
      MemoryStream outputStream = null;
      DeflateStream compressStream = null;
      try {  
        outputStream = new MemoryStream();
        // leaveOpen is true so outputStream stays usable after Close flushes the deflated data
        // into it.
        compressStream = new DeflateStream(outputStream, CompressionMode.Compress, true);
        compressStream.Write(this.data, 0, this.pos);
        compressStream.Close();
        int messageLength = this.pos;
        int streamLength = (int)outputStream.Length;
        this.data = new Byte[streamLength + sizeof(int)];
        this.pos = 0;
        // Called before compressed is set, because CheckCapacity refuses writes to a compressed
        // message.
        Append(messageLength);
        // GetBuffer can be longer than the stream, so only streamLength bytes are copied.
        Array.Copy(outputStream.GetBuffer(), 0, this.data, sizeof(int), streamLength);
        this.pos = this.data.Length;
        this.capacity = this.pos;
        this.readable = false;
        this.compressed = true;
      }
      finally {
        compressStream.Close();
        outputStream.Close();
      }
    }

    public void Decompress() {
      if (!this.compressed)
        throw new InvalidOperationException("Message not compressed");
      MemoryStream inputStream = null;
      DeflateStream compressStream = null;
      try {
        // The compressed size is taken before pos is reset: it is the content length of whichever
        // mode the message is in, minus the four-byte prefix.
        int compressedLength = (this.readable ? this.capacity : this.pos) - 4;
        this.pos = 0;
        // Readable is set and compressed cleared first so that CheckAvailable lets ReadInt32 fetch
        // the length prefix.
        this.readable = true;
        this.compressed = false;
        int originalLength = ReadInt32();
        Byte[] outData = new Byte[originalLength];
        inputStream = new MemoryStream(this.data, 4, compressedLength);
        compressStream = new DeflateStream(inputStream, CompressionMode.Decompress);
        int bytesRead = 0, read;
        // Reads until the original length is reached or the deflate stream ends; the message then
        // holds the inflated bytes, readable from position zero.
        while (bytesRead < originalLength && (read = compressStream.Read(outData, bytesRead, originalLength - bytesRead)) > 0)
          bytesRead += read;
        this.data = outData;
        this.capacity = originalLength;
        this.pos = 0;
      }
      finally {
        compressStream.Close();
        inputStream.Close();
      }
    }

    /// <summary>
    /// The shallow clone shares the compressed array, but Decompress only reads from that array and
    /// gives the clone a new one, so this message stays compressed.
    /// </summary>
    public Message DecompressToClone() {
      Message result = (Message)this.MemberwiseClone();
      result.Decompress();
      return result;
    }
    
    /// <summary>
    /// The copy is shallow: it shares the data array and session reference until either copy
    /// replaces its buffer.
    /// </summary>
    internal Message Clone() {
      return (Message)MemberwiseClone();
    }
    #endregion
  }

}
