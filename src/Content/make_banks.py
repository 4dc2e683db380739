"""Writes the placeholder XACT banks that crescendo loads: DataStream.xgs (one category),
WaveBank.xwb (one short silent 16-bit PCM wave) and SoundBank.xsb (one simple cue per name that
crescendo.MusicName and crescendo.SFXName return, each playing that wave). Run: python3 make_banks.py"""
import struct

CUES = ["Music_Title", "Dark Tone", "Game Over", "202_120", "202_150", "Arcade_Addline",
        "Arcade_ChangeStream", "Arcade_ComboDown", "Arcade_ComboUp", "Arcade_Death", "Arcade_Error",
        "Arcade_KillLine", "Frogger_Death", "Frogger_Error", "Frogger_TimeDown", "Frogger_TimeZero",
        "Frogger_WinRound", "Frogger_Flash", "Frogger_ChangeStream", "FlowRider_Return",
        "FlowRider_Nether", "FlowRider_Flash", "Corruption_Close"]
RATE, SAMPLES = 22050, 11025  # half a second of silence
UNITY = 0xB4  # XACT's volume byte for 0 dB

# Settings: header, then the category, then its name.
cat = struct.pack("<BHHBHBB", 0xFF, 0, 0, 0, 0, UNITY, 0)
xgs = struct.pack("<4sHHHIIB7H11I", b"XGSF", 0, 42, 0, 0, 0, 3, 1, 0, 0, 0, 0, 0, 0,
                  77, 77 + len(cat), 0, 0, 0, 0, 77 + len(cat), 77 + len(cat), 0, 0, 0)
open("DataStream.xgs", "wb").write(xgs + cat + b"Default\0")

# Wave bank: header with five segments, bank data, one 24-byte entry, then the wave.
data = bytes(2 * SAMPLES)
fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)
bank = struct.pack("<II64sIII", 0, 1, b"WaveBank", 24, 0, 4)
entry = struct.pack("<IIIIII", SAMPLES << 4, fmt, 0, len(data), 0, 0)
meta, wave = 52 + len(bank), 52 + len(bank) + len(entry)
head = struct.pack("<4sII10I", b"WBND", 44, 44, 52, len(bank), meta, len(entry), 0, 0, 0, 0, wave, len(data))
open("WaveBank.xwb", "wb").write(head + bank + entry + data)

# Sound bank: header, wave bank name, cue names, simple cues, one sound that every cue shares.
names = b"\0".join(n.encode() for n in CUES) + b"\0"
wbname, cuenames = 74, 74 + 64
cues = cuenames + len(names)
sound = cues + 5 * len(CUES)
xsb = struct.pack("<4sHHHIIBHHHHBHHH10I", b"SDBK", 0, 43, 0, 0, 0, 3, len(CUES), 0, 0, len(CUES), 1, 1,
                  len(names), 0, cues, 0, cuenames, 0, 0, 0, wbname, 0, 0, sound)
xsb += b"WaveBank".ljust(64, b"\0") + names + b"".join(struct.pack("<BI", 4, sound) for _ in CUES)
xsb += struct.pack("<BHBhBHHB", 0, 0, UNITY, 0, 0, 0, 0, 0)
open("SoundBank.xsb", "wb").write(xsb)
