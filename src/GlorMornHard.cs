/*
 * Builds one fixed, hand-timed chart of pop-up events and hands it back as an array in play order.
 * init first zeroes the fullScore and fullCombo totals shared on PopUpInstantiate, then fills a
 * 500-slot array from index 0. Each entry names a pop-up kind from one of the five string fields,
 * gives a screen x and y, and gives a time in seconds made relative to the caller's startTime.
 * Slow passages spell their times out literally, while the fast passages compute times as a base
 * plus a beat length times a running counter, and some also compute rows from a second counter.
 * Entries are written without gaps, so the first null slot marks the end of the chart, and the
 * logging loop at the end relies on that.
 */
using UnityEngine;

/// <summary>
/// Apart from init, the class holds only the five kind strings. Every call to init builds a new
/// array, so calling it again gives a fresh chart but also zeroes the shared totals again.
/// </summary>
public class GlorMornHard : MonoBehaviour {

	//Define Variables
	string popUpBlue = "popUpBlue";	//Blue circle
	/// <summary>
	/// In the chart below, a run of one colour usually ends with that colour's Change kind before
	/// the other colour's run starts. Entries built from 25 to 28, or from 40 to 43, show the usual
	/// red run ending in popUpRedChange.
	/// </summary>
	string popUpBlueChange = "popUpBlueChange";	//Instantiates another circle while switching ownership of scoring
	string popUpRed = "popUpRed";	//Red steeple
	string popUpRedChange = "popUpRedChange";	//Same as change above
	/// <summary>
	/// This is the only kind built with the eight-argument constructor. Each popUpLong call adds a
	/// float, a whole-number angle-like value, a signed float of 60 in size and another float after
	/// the time. No other kind is ever given those extra arguments.
	/// </summary>
	string popUpLong = "popUpLong";	//Long note popUp


	/// <summary>
	/// Every explicit time in the chart is an absolute song second minus startTime. With startTime
	/// = 10, the entry written at 9.528 gets -0.472 and the one at 14.227 gets 4.227. An entry at
	/// exactly startTime gets 0, and entries before it come out negative. The method returns the
	/// whole 500-slot array, not just the filled part.
	/// </summary>
	public PopUpInstantiate[] init (double startTime) {
		// The capacity is fixed. The chart writes a little over four hundred entries, so the slots
		// after the last one stay null by C# array defaults. Adding entries beyond 500 would throw
		// IndexOutOfRangeException at the first write past the end.
		PopUpInstantiate[] popUps = new PopUpInstantiate[500];
		// secPerBeat is the gap between successive notes in a fast passage, and c is the vertical
		// step between rows in the row-climbing patterns. Both are set just before the block that
		// uses them.
		double secPerBeat, c;
		// i is the next free slot and is advanced by every write. k counts rows in the climbing
		// patterns, m counts beats within a fast passage, and times is only the loop counter of
		// the logging loop at the end.
		int i = 0, k, m = 1, times;
		// Both shared totals are zeroed on every call, before any entry is built. A second call to
		// init therefore does not start from the values left by an earlier chart.
		PopUpInstantiate.fullScore = 0;
		PopUpInstantiate.fullCombo = 0;
		// This form takes a leading 2 before the kind. Every entry written without a time, such as
		// the next one, directly follows an entry built this way, and in every such pair the two
		// positions are set apart on the screen. Here the time is 0 - startTime, so with startTime
		// = 0 the very first entry lands at 0.
		popUps[i++]=new PopUpInstantiate(2,popUpBlue,3,0,0 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-3,0);
		// From here the literal times rise in order. For example, 0.468 and then 0.748 come before
		// the red group that starts at 1.625, so the array stays sorted by time within each
		// literal block.
		popUps[i++]=new PopUpInstantiate(popUpBlue,0,3,0.468 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,0,-3,0.748 - startTime);

		// This red group opens with the paired form at 1.625, mirroring (2.5, 1.5) against (-2.5,
		// -1.5), and then closes with popUpRedChange at 2.307.
		popUps[i++]=new PopUpInstantiate(2,popUpRed,-2.5,1.5,1.625 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,2.5,-1.5);
		popUps[i++]=new PopUpInstantiate(popUpRed,0,0,2.027 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,0,-3,2.307 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,1.9,2.8,2.822 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-2.9,0.3,3.22 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,0.4,-2.65,3.618 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue, 0.0, 2.0, 3.863 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue, -2.5, 0.0, 4.265 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue, 0.0, -2.0, 4.408 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue, -2.0, 2.0, 4.824 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue, 0.0, 0.0, 5.212 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange, 2.0, -2.0, 5.465 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,0,2,5.971 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,0,-3.25,6.369 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,-3.5,-3,6.78 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,3.5,-3,7.025 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,1.65,3,7.973 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,1.65,-1.65,8.347 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-2.45,-0.85,8.592 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue, 3.45, 2.25, 9.117 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue, -3.45, 2.85, 9.528 - startTime);
		// This long entry shares its time of 9.528 with the blue entry just before it. It sits at
		// x = 6.35 with angle -90, and the ones built at 56 and 62 use -6.35 with 90 and 0 with 0.
		// Their first extra float is 1.4 in each case.
		popUps[i++]=new PopUpInstantiate(popUpLong, 6.35, 0.65, 9.528 - startTime, 1.4f, -90, -60.0f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-0.25,-0.5,9.94 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,0.25,-3.25,10.201 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,1.55,3.25,10.709 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,-2.55,-2.85,11.127 - startTime);
		// This one mirrors the long entry at 50: x becomes negative and the angle flips sign from
		// -90 to 90. It shares the time 11.127 with the red entry just before it.
		popUps[i++]=new PopUpInstantiate(popUpLong, -6.35, -1.81, 11.127 - startTime, 1.4f, 90, -60.0f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpRed,2.55,-1.85,11.500 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,-0.55,1.8, 11.744 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,1.55,0,12.297 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,3.25,-1.28,12.695 - startTime);
		// The third long entry of this stretch sits at the bottom centre with angle 0. It shares
		// the time 12.695 with the red entry at (3.25, -1.28).
		popUps[i++]=new PopUpInstantiate(popUpLong, 0, -3.5, 12.695 - startTime, 1.4f, 0, -60.0f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpRed,-2.5,1, 13.342 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,3.29,-0.47, 13.472 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,1.95,0,14.227 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-2.5,0,14.669 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,2.5,-2.5,14.936 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,0,0,15.418 - startTime);
		// Another paired entry, at 15.823. Its partner at (1.5, -1.25) is the point reflection of
		// (-1.5, 1.25) through the origin.
		popUps[i++]=new PopUpInstantiate(2,popUpBlue,-1.5,1.25,15.823 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,1.5,-1.25);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-1.25,-2.25,16.26 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,1.25,2.25, 16.517 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-2.25,3, 16.9 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,0.55,-2.25,17.043 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-0.55,1.25,17.403 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,1.55,2.25,17.84 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,1.95,-3,18.12 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,0,-2, 18.612 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,0,3.25,19.016 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,-2.7,1.35,19.427 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,2.7,1.35, 19.672 - startTime);
		// The paired red entries at 20.584 sit at (3.2, -1.35) and (-3.2, -1.35), mirrored left to
		// right at the same height.
		popUps[i++]=new PopUpInstantiate(2,popUpRed,3.2,-1.35, 20.584 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed, -3.2, -1.35);
		popUps[i++]=new PopUpInstantiate(popUpRed,0,0,21 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,1,2.5,21.264 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,-1.95,-3,21.764 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,1.95,-3,22.162 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,1,0,22.542 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,3,2.5,22.809 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,0,2.5,23.762 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,0,-1,24.133 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,2.85,-2,24.413 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-2.35,1.0,24.951 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue, 1, 0, 25.348 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange, 3.5, 1, 25.717 - startTime);
		// These two long entries share the time 26.083, have x values of -5 and 5 and the same
		// angle of -90. Their signed 60 arguments have opposite signs, and their first extra float
		// is 0.69 rather than the 1.4 used earlier.
		popUps[i++]=new PopUpInstantiate(popUpLong, -5.0, -2.5, 26.083 - startTime, 0.69f, -90, 60f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpLong, 5.0, -2.5, 26.083 - startTime, 0.69f, -90, -60f, 2.0f);
		// The red switch here stands alone between two pairs of long entries and has no ordinary
		// red notes around it. This passage alternates pairs of long entries with a single Change
		// entry at 26.889, 30.042 and 33.21.
		popUps[i++]=new PopUpInstantiate(popUpRedChange, 0,0,26.889 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpLong, 5.0, 2.25, 27.656 - startTime, 0.69f, 180, -60f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpLong, -5.0, 2.25, 27.656 - startTime, 0.69f, 0, 60f, 2.0f);

		// Both long entries start at 29.264, one at the top (y = 3) and one at the bottom (y =
		// -3). Their signed 60 arguments are opposite. The pair built at 108 repeats the positions
		// with angle 180 and the signs swapped.
		popUps[i++]=new PopUpInstantiate(popUpLong, 0, 3.0, 29.264 - startTime, 0.69f, 0, 60f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpLong, 0, -3.0, 29.264 - startTime, 0.69f, 0, -60f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange, -2.5, 0, 30.042 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpLong, 0, 3.0, 30.849 - startTime, 0.69f, 180, -60f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpLong, 0, -3.0, 30.849 - startTime, 0.69f, 180, 60f, 2.0f);

		popUps[i++]=new PopUpInstantiate(popUpRed, 3, -3, 32.423 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange, -3, -3, 33.21 - startTime);

		// The times in this block are 34 plus multiples of 0.79: +0.79, +1.58, +2.37, +3.16 and
		// +3.95 are 1 to 5 times 0.79. That is the same 0.79 passed as the first extra float of
		// these long entries. Changing one without the other would move the following notes off
		// that spacing.
		popUps[i++]=new PopUpInstantiate(popUpLong, 1, 0, 34 - startTime, 0.79f, 90, -60f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpLong, -1, 0, 34 - startTime, 0.79f, -90, -60f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpBlue, 3, 3, 34 - startTime + 0.79);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange, -3, 3, 34 - startTime + 1.58);
		// This pair reverses the earlier one at 34: the x values swap (-1 and 1), and the signed
		// 60 becomes positive, at 34 + 2.37 seconds.
		popUps[i++]=new PopUpInstantiate(popUpLong, -1, 0, 34 - startTime + 2.37,0.79f, 90, 60f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpLong, 1, 0, 34 - startTime + 2.37, 0.79f, -90, 60f, 2.0f);
		popUps[i++]=new PopUpInstantiate(popUpRedChange, 3, -3, 34 - startTime + 3.16);
		popUps[i++]=new PopUpInstantiate(popUpBlue, 0, 0, 34 - startTime + 3.95);

		// The fast passage starts here. Every entry up to the paired one is timed 37.95 -
		// startTime + secPerBeat * m++, so consecutive notes are 0.1313 s apart. Because m++ is a
		// post-increment, each entry uses the current m and then advances it.
		secPerBeat = 0.1313;
		// With m starting at 1, the first note of this passage falls one beat after the base:
		// 37.95 + 0.1313 = 38.0813, minus startTime. The later passage at 75.812 starts m at 0
		// instead, so its first note lands exactly on its base.
		m = 1;
		k = 0;
		// Each step of k raises a row by c = 2.25. The three notes of a row use base heights of
		// -3.2, -2.9 and -2, so a row at k = 1 sits at -0.95, -0.65 and 0.25.
		c = 2.25;
		// k starts at 0, so this first row uses the base heights. The third note of the row reads
		// k and then bumps it with k++, which moves the next row up by one step.
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 4.27, -2 + c * (k++), 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 4.27, -2 + c * (k++), 37.95 - startTime + secPerBeat * m++);
		// At k = 2 the heights are -3.2 + 4.5 = 1.3, -2.9 + 4.5 = 1.6 and -2 + 4.5 = 2.5. This is
		// the top row of the right-side climb; the Change entry just below reads k without
		// changing it.
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, 4.27, -2 + c * k, 37.95 - startTime + secPerBeat * m++);
		// The red half mirrors x to negative and walks k back down. It starts at k = 2, so it
		// begins at the top row, and each third note uses k-- to drop to the row below. After the
		// entry built at 144, k is back at 0.
		popUps[i++] = new PopUpInstantiate(popUpRed, -2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -4.27, -2 + c * (k--), 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -4.27, -2 + c * (k--), 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		// k is 0 here and this entry does not change it. The block that starts at 152 can
		// therefore reuse the climbing pattern from the bottom row without resetting k.
		popUps[i++] = new PopUpInstantiate(popUpRedChange, -4.27, -2 + c * k, 37.95 - startTime + secPerBeat * m++);

		// These five notes use fixed zig-zag positions near the centre instead of k rows. They
		// still advance m, so their times continue the same 0.1313 s grid without a gap.
		popUps[i++] = new PopUpInstantiate(popUpBlue, -0.62, -2.14, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 1.07, -1.02, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -0.66, 0.12, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 1.07, 1.17, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -0.55, 2.35, 37.95 - startTime + secPerBeat * m++);

		// This repeats the climb from 127 to 144 with the colours swapped: red climbs on the right
		// and blue descends on the left. k goes from 0 up to 2 and back to 0 again.
		popUps[i++] = new PopUpInstantiate(popUpRed, 2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.27, -2 + c * (k++), 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.27, -2 + c * (k++), 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, 4.27, -2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -4.27, -2 + c * (k--), 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -4.27, -2 + c * (k--), 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2.32, -3.2 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -6.22, -2.9 + c * k, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -4.27, -2 + c * k, 37.95 - startTime + secPerBeat * m++);

		// Six fixed red positions zig-zag upwards from y = -3.28 to y = 2.35. They are still timed
		// on the m grid.
		popUps[i++] = new PopUpInstantiate(popUpRed, -0.62, -3.28, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.14, -2.14, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -0.66, -1.02, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.07, 0.12, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -0.55, 1.17, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.07, 2.35, 37.95 - startTime + secPerBeat * m++);

		// This section is a cycle of twelve fixed positions with colours alternating every three
		// notes, each colour's third note being its Change kind. The same twelve positions and
		// kinds are written again starting at 190. All of it stays on the m grid.
		popUps[i++] = new PopUpInstantiate(popUpRedChange, 6.11, -3.04, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 4.15, -1.6, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 6.11, -0.24, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, 1.53, -0.66, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 3.5, 0.91, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.53, 2.54, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, -1.44, 2.5, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -3.24, 0.91, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -1.44, -0.66, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -5.64, -0.29, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -3.67, -1.65, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -5.6, -3.04, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, 6.11, -3.04, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 4.15, -1.6, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 6.11, -0.24, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, 1.53, -0.66, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 3.5, 0.91, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.53, 2.54, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, -1.44, 2.5, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -3.24, 0.91, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -1.44, -0.66, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -5.64, -0.29, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -3.67, -1.65, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -5.6, -3.04, 37.95 - startTime + secPerBeat * m++);

		// Groups of three follow: a long entry at a corner (x = ±5.33, y = -3.54 or 2.86) and then
		// two notes of one colour moving inwards. The first extra float is 0.12, which is shorter
		// than one 0.1313 beat. The first four groups use angle 180 with red notes.
		popUps[i++] = new PopUpInstantiate(popUpLong, 5.33, -3.54, 37.95 - startTime + secPerBeat * m++,0.12f, 180, -60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpRed, 2.15, -2.8, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.14, -0.94, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, 5.33, 2.86, 37.95 - startTime + secPerBeat * m++,0.12f, 180, 60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpRed, 2.15, 2.42, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.14, 0.73, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, -5.33, 2.86, 37.95 - startTime + secPerBeat * m++,0.12f, 180, -60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpRed, -2.15, 2.42, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -4.14, 0.73, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, -5.33, -3.54, 37.95 - startTime + secPerBeat * m++,0.12f, 180, 60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpRed, -2.15, -2.8, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, -4.14, -0.94, 37.95 - startTime + secPerBeat * m++);
		// The same four corner groups are repeated with angle 0 and blue notes in place of red.
		// The corners and the signed 60 values match the red set built from 203 onwards.
		popUps[i++] = new PopUpInstantiate(popUpLong, 5.33, -3.54, 37.95 - startTime + secPerBeat * m++,0.12f, 0, -60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2.15, -2.8, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 4.14, -0.94, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, 5.33, 2.86, 37.95 - startTime + secPerBeat * m++,0.12f, 0, 60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2.15, 2.42, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 4.14, 0.73, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, -5.33, 2.86, 37.95 - startTime + secPerBeat * m++,0.12f, 0, -60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2.15, 2.42, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -4.14, 0.73, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, -5.33, -3.54, 37.95 - startTime + secPerBeat * m++,0.12f, 0, 60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2.15, -2.8, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -4.14, -0.94, 37.95 - startTime + secPerBeat * m++);
		// Counting writes from 127 onwards, this is the 96th m++ in the passage, so its time is
		// 37.95 + 0.1313 * 96 = 50.5548, minus startTime. That is just before the next literal
		// time, 50.9. Adding notes to the passage without checking this would push them past 50.9.
		popUps[i++] = new PopUpInstantiate(2, popUpRed, 2, 0, 37.95 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -2, 0);

		// The chart returns to literal times here, and m and k are not used again until they are
		// reset at 351. Most groups in this stretch are short two- or three-note runs, each ending
		// in its Change kind.
		popUps[i++]=new PopUpInstantiate(popUpRed,0,-3,50.9 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,4,-1.5,51.33 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,0,-1.5,51.611 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,2,1,51.753 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,4,2,52.125 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,2,-3,52.496 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,0,-1.5,52.926 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-2,-3,53.172 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,-4,2.75,53.305 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,0,1,53.695 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,0,3,54.066 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,-4,3,54.496 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,4,0,54.742 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,0,-3,54.875 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,0,0,55.129 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,-3.4,0,55.262 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,0,3,55.664 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,2,-2,56.052 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-2,-2,56.321 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,0,0.5,56.454 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,4,-2.5,56.844 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,4.5,0,57.235 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,4,2.5,57.505 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,1,3,57.638 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,2,0,57.925 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,-1,0,58.058 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,4,-2.5,58.31 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,1,-2.5,58.444 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,-1.5,-3,58.853 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,-2,-0.5,59.098 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,-4.5,0.5,59.231 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,-2,2,59.49 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,-4.5,3,59.623 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,4,3,59.878 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,1.5,2,60.011 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,-2,-2,60.427 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,0,3,60.697 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,2,-2,61.08 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,-2,2,61.472 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,2,2,61.605 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,4.85,-2.5,61.986 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-4.85,-2.5,62.264 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,-2,-1.5,62.397 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,-5,1,62.648 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,-2,2,62.811 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,2.5,2,63.048 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,5,1,63.181 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,0,0,63.595 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,-5,1,63.953 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,-2.5,0.5,64.235 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,-2.5,-2,64.368 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,-5,3,64.741 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,0,2,65.155 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,5,3,65.513 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-1.5,-1,65.795 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,1.5,-1,65.928 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,-4,2,66.323 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,0,2,66.737 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,4,2,67.095 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,5,-1,67.377 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,2.5,-1,67.51 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,-5,-3,67.776 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,-2.5,-3,67.909 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,0,0,68.306 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-4,1,68.706 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,4,1,68.964 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,0,2,69.097 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,4.5,3,69.885 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,2,0,70.151 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,4.5,0,70.284 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,-0.5,1,70.548 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,-0.5,-1.5,70.681 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,-4,-2.5,70.915 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,-4,0,71.048 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,0,3.2,71.458 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,3,3,71.713 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,3,0.5,71.846 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,-2,-3,72.09 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRed,-2,-0.5,72.223 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,0,1,72.511 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,-4.5,-3,73.027 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,4.5,0,73.291 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,-1.5,3,73.675 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpRed,0,0,74.1 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpRedChange,0,-2.8,74.233 - startTime);

		popUps[i++]=new PopUpInstantiate(popUpBlue,4,0,74.619 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,-4,0,74.879 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlue,0,3,75.012 - startTime);
		popUps[i++]=new PopUpInstantiate(popUpBlueChange,-3,3,75.41 - startTime);

		// The second fast passage reuses the same beat length and row spacing, and resets k to 0.
		// m starts at 0 rather than 1, so the passage begins exactly on its base time.
		secPerBeat = 0.1313;
		m = 0;
		k = 0;
		c = 2.25;
		// The first note lands at 75.812 + 0.1313 * 0 = 75.812, minus startTime. The climb then
		// follows the same k trace as the first passage (0 → 2 → 0), with red on the right and
		// blue on the left.
		popUps[i++] = new PopUpInstantiate(popUpRed, 2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.27, -2 + c * (k++), 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.27, -2 + c * (k++), 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, 4.27, -2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -4.27, -2 + c * (k--), 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -4.27, -2 + c * (k--), 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -4.27, -2 + c * k, 75.812 - startTime + secPerBeat * m++);

		// This is a fixed zig-zag of six red notes, ending in popUpRedChange at the top of the
		// climb. The blue climb that follows can then start on the right with k at 0.
		popUps[i++] = new PopUpInstantiate(popUpRed, -0.55, -3.28, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.07, -2.14, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -0.55, -1.02, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.07, 0.12, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -0.55, 1.17, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, 1.07, 2.35, 75.812 - startTime + secPerBeat * m++);

		// This climb repeats the right-then-left pattern with blue up and red down. After the red
		// entry built at 398, k has returned to 0.
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 4.27, -2 + c * (k++), 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 4.27, -2 + c * (k++), 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, 4.27, -2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -4.27, -2 + c * (k--), 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -4.27, -2 + c * (k--), 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -2.32, -3.2 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -6.22, -2.9 + c * k, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, -4.27, -2 + c * k, 75.812 - startTime + secPerBeat * m++);

		popUps[i++] = new PopUpInstantiate(popUpBlue, -0.62, -3.28, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 1.14, -2.14, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -0.66, -1.02, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 1.07, 0.12, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -0.55, 1.17, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 1.07, 2.35, 75.812 - startTime + secPerBeat * m++);

		// This is the twelve-position cycle from the first passage with the colours swapped: it
		// starts with blue Change and then red notes. It is written twice, starting at 407 and at
		// 419.
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, 6.11, -3.04, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.15, -1.6, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 6.11, -0.24, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, 1.53, -0.66, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 3.5, 0.91, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 1.53, 2.54, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -1.44, 2.5, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -3.24, 0.91, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -1.44, -0.66, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, -5.64, -0.29, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -3.67, -1.65, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -5.6, -3.04, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, 6.11, -3.04, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.15, -1.6, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 6.11, -0.24, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, 1.53, -0.66, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 3.5, 0.91, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 1.53, 2.54, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -1.44, 2.5, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -3.24, 0.91, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -1.44, -0.66, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, -5.64, -0.29, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -3.67, -1.65, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -5.6, -3.04, 75.812 - startTime + secPerBeat * m++);

		// These are the same corner groups as in the first passage, but in the other order: angle
		// 0 with blue notes first, then angle 180 with red notes starting at 444.
		popUps[i++] = new PopUpInstantiate(popUpLong, 5.33, -3.54, 75.812 - startTime + secPerBeat * m++,0.12f, 0, -60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2.15, -2.8, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 4.14, -0.94, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, 5.33, 2.86, 75.812 - startTime + secPerBeat * m++,0.12f, 0, 60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2.15, 2.42, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 4.14, 0.73, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, -5.33, 2.86, 75.812 - startTime + secPerBeat * m++,0.12f, 0, -60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2.15, 2.42, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -4.14, 0.73, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, -5.33, -3.54, 75.812 - startTime + secPerBeat * m++,0.12f, 0, 60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2.15, -2.8, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -4.14, -0.94, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, 5.33, -3.54, 75.812 - startTime + secPerBeat * m++,0.12f, 180, -60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpRed, 2.15, -2.8, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.14, -0.94, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, 5.33, 2.86, 75.812 - startTime + secPerBeat * m++,0.12f, 180, 60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpRed, 2.15, 2.42, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.14, 0.73, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, -5.33, 2.86, 75.812 - startTime + secPerBeat * m++,0.12f, 180, -60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpRed, -2.15, 2.42, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, -4.14, 0.73, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpLong, -5.33, -3.54, 75.812 - startTime + secPerBeat * m++,0.12f, 180, 60, 1.5f);
		popUps[i++] = new PopUpInstantiate(popUpRed, -2.15, -2.8, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, -4.14, -0.94, 75.812 - startTime + secPerBeat * m++);
		// m is 96 here (0 through 96 is 97 writes), giving 75.812 + 12.6048 = 88.4168. That lies
		// just before the literal 88.825 used in the next block.
		popUps[i++] = new PopUpInstantiate(2, popUpBlue, 2, 0, 75.812 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -2, 0);

		// Later passages use a beat of 0.133 s. m is reset to 1 before each group, so every group
		// counts its beats from that group's own first note.
		secPerBeat = 0.133;
		m = 1;
		// The first note of the group uses the base time directly. The next two use m = 1 and m =
		// 2, giving 88.958 and 89.091, before the literal 89.214 of the pair built at 464.
		popUps[i++] = new PopUpInstantiate(popUpBlue,-5,2,88.825 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -3.7, 0, 88.825 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -5, -2, 88.825 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(2, popUpBlue, -1, 3, 89.214 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -1, -3);
		popUps[i++] = new PopUpInstantiate(2, popUpBlue, 3, 2, 89.624 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 3, -2);
		// Both halves of this pair use popUpBlueChange. The pair that follows it in the chart is
		// red.
		popUps[i++] = new PopUpInstantiate(2, popUpBlueChange, 1,0,89.889 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, 5, 0);

		m = 1;
		popUps[i++] = new PopUpInstantiate(popUpRed, 5, 2.5, 90.424 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpRed, 5, 0, 90.424 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 5, -2.5, 90.424 - startTime + secPerBeat * m++);
		// This is the third beat after 90.424: 90.424 + 0.133 * 3 = 90.823. The Change entry after
		// it then uses the literal 91.204 rather than the counter.
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.5, 0, 90.424 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, 0.7, -2.3, 91.204 - startTime);

		m = 1;
		popUps[i++] = new PopUpInstantiate(popUpBlue, -1.8, -3, 92.002 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -4.3, -2.4, 92.002 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -5, 0, 92.002 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -1.8, 0, 92.002 - startTime + secPerBeat * m++);

		m = 1;
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.8, -3, 93.583 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.3, -2.4, 93.583 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 5, 0, 93.583 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.8, 0, 93.583 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, 0, -1.8, 94.363 - startTime);

		// A lone blue pair at 94.76 sits between the red switch at 94.363 and the blue group that
		// starts at 95.165.
		popUps[i++] = new PopUpInstantiate(2, popUpBlue, -2, 2.6, 94.76 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 2, 2.6);

		m = 1;
		// The groups from here to 510 repeat those from 461 to 476 with every base time shifted by
		// 6.34 (95.165 - 88.825, 96.764 - 90.424). The positions and kinds are the same.
		popUps[i++] = new PopUpInstantiate(popUpBlue,-5,2,95.165 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -3.7, 0, 95.165 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -5, -2, 95.165 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(2, popUpBlue, -1, 3, 95.554 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -1, -3);
		popUps[i++] = new PopUpInstantiate(2, popUpBlue, 3, 2, 95.964 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlue, 3, -2);
		popUps[i++] = new PopUpInstantiate(2, popUpBlueChange, 1,0,96.229 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, 5, 0);

		m = 1;
		popUps[i++] = new PopUpInstantiate(popUpRed, 5, 2.5, 96.764 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpRed, 5, 0, 96.764 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 5, -2.5, 96.764 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.5, 0, 96.764 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, 0.7, -2.3, 97.544 - startTime);

		m = 1;
		// This assignment leaves secPerBeat at the 0.133 already set at 459, as does the one at
		// 520. Only the m reset changes the timing of this group.
		secPerBeat = 0.133;
		// This repeats the blue group from 479 to 482 with the base 98.342 = 92.002 + 6.34.
		popUps[i++] = new PopUpInstantiate(popUpBlue, -1.8, -3, 98.342 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -4.3, -2.4, 98.342 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlue, -5, 0, 98.342 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -1.8, 0, 98.342 - startTime + secPerBeat * m++);

		m = 1;
		secPerBeat = 0.133;
		popUps[i++] = new PopUpInstantiate(popUpRed, 1.8, -3, 99.923 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpRed, 4.3, -2.4, 99.923 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRed, 5, 0, 99.923 - startTime + secPerBeat * m++);
		// With m = 3 this pair's time is 99.923 + 0.399 = 100.322. Both halves are popUpRedChange,
		// at (-5.5, -3) and (-0.35, 2.2).
		popUps[i++] = new PopUpInstantiate(2, popUpRedChange, -5.5, -3, 99.923 - startTime + secPerBeat * m++);
		popUps[i++] = new PopUpInstantiate(popUpRedChange, -0.35, 2.2);

		// This blue Change pair reuses the same two columns as the red pair before it (-0.35 and
		// -5.5) with the heights swapped between them.
		popUps[i++] = new PopUpInstantiate(2, popUpBlueChange, -0.35, -3, 100.703 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpBlueChange, -5.5, 2.2);

		// The final pair is plain red at x = ±3 and has no Change kind after it, so the chart ends
		// on a red run.
		popUps[i++] = new PopUpInstantiate(2, popUpRed, 3, 0, 101.1 - startTime);
		popUps[i++] = new PopUpInstantiate(popUpRed, -3, 0);
		// The loop walks the array from index 0 and logs each filled slot with its index. Because
		// entries are written without gaps, it breaks at the first null. When every slot is filled
		// it stops at Length instead.
		for (times=0; times<popUps.Length; ++times) {
			if (popUps [times] != null) {
				// The log line joins the class name, the slot index and each entry's PopUp member
				// through string concatenation, one line per filled slot.
				Debug.Log ("GlorMornHard:p[" + times + "]:" + popUps [times].PopUp);
			} else
				break;
		}
		// The caller gets all 500 slots, including the trailing nulls, so code that walks the
		// result has to stop at the first null as the loop above does.
		return popUps;
	}
}
