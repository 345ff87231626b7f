/*
 * Builds the timed list of pop-up objects for one chart and returns it as an array. init first
 * resets two static totals on PopUpInstantiate, then fills a fixed 500-slot array in index order.
 * Each entry gets a sprite name, an x and y position, and a time written in milliseconds, divided
 * by 1000 and shifted back by the caller's startTime. Evenly spaced runs use the interval and
 * count locals, with count++ stepping the offset for each entry. Once filled, the array is logged
 * up to its first null slot and returned with its trailing nulls still in place.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no per-frame logic; init is its only method. init sets every field and static total it
/// touches before it uses them, so calling it again rebuilds the chart from scratch.
/// </summary>
public class GlorMornNormal : MonoBehaviour {

    /// <summary>
    /// These sprite names are passed to every PopUpInstantiate call. They stay null until init
    /// assigns them, so the array can only be built correctly from inside init.
    /// </summary>
    string popUpBlue;
    string popUpBlueChange;
    string popUpRed;
    string popUpRedChange;
    string popUpLong;

    /// <summary>
    /// startTime is in seconds and is subtracted from every timed entry, so a larger startTime
    /// moves the whole chart earlier. Any entry whose time is below startTime ends up with a
    /// negative time. The array returned is the same 500-slot array that is filled below.
    /// </summary>
    public PopUpInstantiate[] init(double startTime) {
        popUpBlue = "popUpBlue";
        popUpBlueChange = "popUpBlueChange";
        popUpRed = "popUpRed";
        popUpRedChange = "popUpRedChange";
        popUpLong = "popUpLong";

        // interval is a spacing in seconds and count is the step multiplier for the evenly spaced
        // runs further down. Both are set again before each run, so a run never picks up the
        // position where the previous run stopped.
        double interval = 0;
        int i = 0;
        int count = 1;

        // Both static totals are zeroed before any entry is constructed. Repeated calls to init
        // therefore start them from zero instead of from the previous chart's values.
        PopUpInstantiate.fullCombo = 0;
        PopUpInstantiate.fullScore = 0;

        //念のため要素数を初めから多く作っています。とりあえず全体の長さで作っていますが短くしてもおkです。無駄にメモリ食うかもです
        PopUpInstantiate[] p = new PopUpInstantiate[500];

        // i++ = インクリメント、i = i + 1に同じ。上から01234と進んでいきます。[i++]にするのは配列の要素数を増やすため
        // new PopUpInstantiateの後の ( ) 内に入っているのが PopUpInstantiate.cs の引数と対応しています

        // 画像の名前、横座標、幅、時間にて曲に合わせるためのタイミング
        // X座標、Y座標が0起点なので注意。Cube内のX:0、Y:0といえばCube内の真ん中で画像の表示は左下を起点とします
        // ( ) 内 の時間をstartTimeからの経過カウントに減らすことで現在時間を計算している
        // ちなみにi++にすると要素数を増やしてくれるため、何個でも産んでくれます。

        p[i++] = new PopUpInstantiate(popUpBlue, 0, 0, 0 - startTime);

        // Every time literal is in milliseconds and is divided by 1000 in double arithmetic. With
        // startTime 0.2, 468d / 1000d - 0.2 gives 0.268 seconds. Without the d suffix, 468 / 1000
        // would be integer division and give 0.
        p[i++] = new PopUpInstantiate(popUpBlue, 0, 3, 468d / 1000d - startTime);
        // The entries follow a colour alternation all the way down the list. After a
        // popUpBlueChange come only red or popUpLong entries until the next popUpRedChange. After
        // a popUpRedChange come only blue entries until the next popUpBlueChange.
        p[i++] = new PopUpInstantiate(popUpBlueChange, 0, -3, 748d / 1000d - startTime);

        // x takes negative values as well as positive ones. Across this list x ranges from -5 to 5
        // and y from -3.25 to 3.25.
        p[i++] = new PopUpInstantiate(popUpRed, -2.5, 0, 1625d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 0, 2027d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRedChange, 0, -3, 2307d / 1000d - startTime);

        // Timed entries appear in rising order of time across the whole list, so index order and
        // time order agree. For example, this entry at 2.822 seconds follows 2.307 and precedes
        // 3.22.
        p[i++] = new PopUpInstantiate(popUpBlue, 1.9, 2.8, 2822d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, -2.9, 0.3, 3220d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, 0.4, -2.65, 3618d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, 0, 2, 3863d / 1000d - startTime);

        // \  /
        p[i++] = new PopUpInstantiate(popUpBlue, -2.5, 0, 4265d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, -2, 4408d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -2, 2, 4824d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, 0, 0, 5212d / 1000d - startTime);

        // v->λ
        p[i++] = new PopUpInstantiate(popUpBlueChange, 2, -2, 5465d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 2, 5971d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, -3.25, 6369d / 1000d - startTime);
        // △
        p[i++] = new PopUpInstantiate(popUpRed, -3.5, -3, 6780d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRedChange, 3.5, -3, 7025d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, 1.65, 3, 7973d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 1.65, -1.65, 8347d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -2.45, -0.85, 8592d / 1000d - startTime);

        // The next three blues are about 0.41 seconds apart: 9.117, 9.528 and 9.94 seconds.
        p[i++] = new PopUpInstantiate(popUpBlue, 3.45, 2.25, 9117d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -3.45, 2.85, 9528d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, -0.25, -0.5, 9940d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlueChange, 0.25, -3.25, 10201d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpRed, 1.55, 3.25, 10709d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, -2.55, -2.85, 11127d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 2.55, -1.85, 11500d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpRed, -0.55, 1.8, 11744d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpRed, 1.55, 0, 12297d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 3.25, -1.28, 12695d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpRed, -0.5, -1, 13075d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpRedChange, -2.5, 1, 13342d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, 1.95, 3, 14227d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -2.5, 0, 14669d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 2.5, -2.5, 14936d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, 0, 0, 15418d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -3, 1.25, 15823d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -1.25, -2.25, 16260d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 1.25, 2.25, 16517d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, -2.25, 3, 16900d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0.55, -2.25, 17043d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, -0.55, 1.25, 17403d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 1.55, 2.25, 17840d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlueChange, 1.95, -3, 18120d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, -2, 18612d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 3.25, 19016d / 1000d - startTime);
        // This entry and the next are mirrored in x at -2.7 and 2.7 with the same y, and they are
        // 245 ms apart.
        p[i++] = new PopUpInstantiate(popUpRed, -2.7, 1.35, 19427d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 2.7, 1.35, 19672d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpRed, 2, -1.35, 20584d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 0, 21000d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpRedChange, 1, 2.5, 21264d / 1000d - startTime);

        // This entry and the next are mirrored in x at -1.95 and 1.95 on the bottom row y = -3.
        p[i++] = new PopUpInstantiate(popUpBlue, -1.95, -3, 21764d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 1.95, -3, 22162d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 1, 0, 22542d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 3, 2.5, 22809d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, 0, 2.5, 23762d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, -1, 24133d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 2.85, -2, 24413d / 1000d - startTime);

        // The uppercase D suffix is the same double suffix as d, so 24951D / 1000d is 24.951
        // seconds like any other entry. The same holds for 53305D further down.
        p[i++] = new PopUpInstantiate(popUpBlue, -2.35, 1, 24951D / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 1, 0, 25348d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlueChange, 3.5, 1, 25717d / 1000d - startTime);

        // This is the first use of the longer overload. After the time it takes a float and three
        // integers, here 0.69f, -90, 30 and 2. This popUpLong and the one two entries later mirror
        // each other: x is -5 and 5, the third extra value is 30 and -30, and everything else is
        // equal.
        p[i++] = new PopUpInstantiate(popUpLong, -5, -2.5, 26083d / 1000d - startTime, 0.69f, -90, 30, 2);
        // 7:45から-100ms
        p[i++] = new PopUpInstantiate(popUpRed, 0, -1.5, 26889d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpLong, 5, -2.5, 27656d / 1000d - startTime, 0.69f, -90, -30, 2);
        // This entry, at 0, 3 with 30, pairs with the popUpLong at 0, -3 with -30 at 30.849
        // seconds. It is the same kind of mirror as the pair above, but along y.
        p[i++] = new PopUpInstantiate(popUpLong, 0, 3, 29264d / 1000d - startTime, 0.69f, 0, 30, 2);
        // 譜面は本来短いが判定のため少し伸ばしています。次のオブジェクトが被っている場合、判定されません。
        // 例えばツモる、削除する、等ありました(なぜ)
        // おそらく判定補完のため2つのCubeで判定取っていますが、  始点のCubeで判定が終わるとその次のCubeでは補完しても取れないみたいです(?)。
        // とりあえず短すぎない限り判定が取られないのは無いと思いますので問題ないです。

        p[i++] = new PopUpInstantiate(popUpRed, 0, 0, 30042d / 1000d - startTime);

        // 7:、8:濃い
        p[i++] = new PopUpInstantiate(popUpLong, 0, -3, 30849d / 1000d - startTime, 0.69f, 0, -30, 2);
        // 長さはこの位.69秒
        // 判定だけ取りたい時はこんな感じ。同座標に1つだけ置いているので判定補完されるかもです

        p[i++] = new PopUpInstantiate(popUpRed, 3, -3, 32423d / 1000d - startTime);
        // 回数短くしたい時はこんな感じ。上は32423ms、次は33210で9:02位の左白〜中央青で終わる感じ
        // 下は34:0開始で32、33、34と譜面表示
        p[i++] = new PopUpInstantiate(popUpRed, -3, -3, 33210d / 1000d - startTime);

        // 9:03あたり
        p[i++] = new PopUpInstantiate(popUpLong, 0, 0, 34000d / 1000d - startTime, 0.79f, -90, 40, 2);

        // The 0.79 added to 34 seconds equals the 0.79f passed to the popUpLong just above, so
        // this red lands at 34.79 seconds minus startTime. Each further + 0.79 moves the next
        // entry one more step: 35.58, 36.37, 37.16, and finally 37.95 for the popUpBlueChange
        // pair.
        p[i++] = new PopUpInstantiate(popUpRed, 3, 3, 34000d / 1000d - startTime + 0.79);
        p[i++] = new PopUpInstantiate(popUpRed, -3, 3, 34000d / 1000d - startTime + 0.79 + 0.79);

        // subdivide=2;二分割
        p[i++] = new PopUpInstantiate(popUpLong, 0, 0, 34000d / 1000d - startTime + 0.79 + 0.79 + 0.79, 0.79f, 90, 40, 2);

        // This is the fourth step after 34 seconds, at 37.16 seconds, just after the second
        // popUpLong starts at 36.37.
        p[i++] = new PopUpInstantiate(popUpRedChange, 3, -3, 34000d / 1000d - startTime + 0.79 + 0.79 + 0.79 + 0.79);

        // This is the first call with a leading integer. Every call with a leading 2 in this list
        // is followed directly by an entry with the same sprite name and no time argument, here at
        // the mirrored x of 3.5.
        p[i++] = new PopUpInstantiate(2, popUpBlueChange, -3.5, 1, 34000d / 1000d - startTime + 0.79 + 0.79 + 0.79 + 0.79 + 0.79);
        // This untimed entry receives only the name and coordinates. It carries no count++, so it
        // does not advance any run.
        p[i++] = new PopUpInstantiate(popUpBlueChange, 3.5, 1);
        p[i++] = new PopUpInstantiate(popUpRed, 0, -2, 38738d / 1000d - startTime);
        // This popUpRedChange at 39.536 seconds shares its base with the run below. That run
        // starts one interval later because count begins at 1.
        p[i++] = new PopUpInstantiate(popUpRedChange, -2.5, -2, 39536d / 1000d - startTime);

        // With interval 0.798 and count starting at 1, the ten timed steps land at 39.536 + 0.798
        // × 1 through × 10. The last one is at 47.516 seconds, which is exactly the base of the
        // next run.
        interval = 0.798;
        count = 1;
        p[i++] = new PopUpInstantiate(popUpBlue, 2.5, -2, 39536d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlueChange, 2.5, 0.5, 39536d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 2.5, 3, 39536d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRedChange, 0, 3, 39536d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -2.5, 3, 39536d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -2.5, 0.5, 39536d / 1000d - startTime + interval * count++);
        // count++ appears only on the 2-led call, so each such pair takes one step. This one is
        // step 7, at 39.536 + 5.586 = 45.122 seconds.
        p[i++] = new PopUpInstantiate(2, popUpBlue, -3, -3, 39536d / 1000d - startTime + interval * count++);
        // 片乘せなので
        p[i++] = new PopUpInstantiate(popUpBlue, 3, 3);
        p[i++] = new PopUpInstantiate(2, popUpBlue, 3, -3, 39536d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -3, 3);
        p[i++] = new PopUpInstantiate(2, popUpBlue, 0, 3, 39536d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, -3);
        p[i++] = new PopUpInstantiate(2, popUpBlue, 3, 0, 39536d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -3, 0);

        // This run is twice as dense, at 0.399 seconds. Its six steps from 47.516 end at 47.516 +
        // 2.394 = 49.91 seconds, which is the base of the 0.15475 run that follows.
        interval = 0.399;
        count = 1;
        p[i++] = new PopUpInstantiate(2, popUpBlue, -3, -3, 47516d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -3, 3);
        p[i++] = new PopUpInstantiate(2, popUpBlue, 0, 3, 47516d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, -3);
        p[i++] = new PopUpInstantiate(2, popUpBlueChange, 3, -3, 47516d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlueChange, 3, 3);
        // From here the pairs sit at mirrored x positions, -5 and 5, at heights 3, 0 and -3 in
        // turn.
        p[i++] = new PopUpInstantiate(2, popUpRed, -5, 3, 47516d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 5, 3);
        p[i++] = new PopUpInstantiate(2, popUpRed, -5, 0, 47516d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 5, 0);
        p[i++] = new PopUpInstantiate(2, popUpRedChange, -5, -3, 47516d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRedChange, 5, -3);

        // Four steps of 0.15475 from 49.91 give 50.06475, 50.2195, 50.37425 and 50.529 seconds.
        // After that, fixed times resume at 50.9.
        interval = 0.15475;
        count = 1;
        p[i++] = new PopUpInstantiate(popUpBlue, 2, 2, 49910d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -2, 2, 49910d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, 2, 0, 49910d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -2, 0, 49910d / 1000d - startTime + interval * count++);

        // From here each entry has its own millisecond time again, with no interval or count.
        p[i++] = new PopUpInstantiate(popUpBlue, 0, -3, 50900d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 4, -1.5, 51330d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, -1.5, 51611d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 2, 1, 51753d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 4, 2, 52125d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 2, -3, 52496d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, -1.5, 52926d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -2, -3, 53172d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlueChange, -4, 2.75, 53305D / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 1, 53695d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 3, 54066d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, -4, 3, 54496d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 4, 0, 54742d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, -3, 54875d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 0, 55129d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, -3.4, 0, 55262d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 3, 55664d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 2, -2, 56052d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, -2, -2, 56321d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRedChange, 0, 0.5, 56454d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, 4, -2.5, 56844d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 4.5, 0, 57235d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 4, 2.5, 57505d / 1000d - startTime);
        // Many neighbours from here on are 133 ms apart, for example 57.505 and 57.638 seconds.
        // That is the same step that interval holds from 88.825 seconds onward.
        p[i++] = new PopUpInstantiate(popUpBlue, 1, 3, 57638d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 2, 0, 57925d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -1, 0, 58058d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 4, -2.5, 58310d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 1, -2.5, 58444d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -1.5, -3, 58853d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -2, -0.5, 59098d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -4.5, 0.5, 59231d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -2, 2, 59490d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -4.5, 3, 59623d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 4, 3, 59878d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 1.5, 2, 60011d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -2, -2, 60427d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, 3, 60697d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 2, -2, 61080d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -2, 2, 61472d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 2, 2, 61605d / 1000d - startTime);
        // This entry and the next are mirrored in x at 4.85 and -4.85 on y = -2.5, and they are
        // 278 ms apart.
        p[i++] = new PopUpInstantiate(popUpBlue, 4.85, -2.5, 61986d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -4.85, -2.5, 62264d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -2, -1.5, 62397d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -5, 1, 62648d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -2, 2, 62811d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 2.5, 2, 63048d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlueChange, 5, 1, 63181d / 1000d - startTime);

        // This short red run of four ends in a popUpRedChange at 64.368 seconds, 773 ms after its
        // first entry.
        p[i++] = new PopUpInstantiate(popUpRed, 0, 0, 63595d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, -5, 1, 63953d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, -2.5, 0.5, 64235d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRedChange, -2.5, -2, 64368d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, -5, 3, 64741d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, 2, 65155d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 5, 3, 65513d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -1.5, -1, 65795d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlueChange, 1.5, -1, 65928d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpRed, -4, 2, 66323d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 2, 66737d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 4, 2, 67095d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 5, -1, 67377d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 2.5, -1, 67510d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, -5, -3, 67776d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, -2.5, -3, 67909d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 0, 68306d / 1000d - startTime);
        // This entry and the next are mirrored in x at -4 and 4 on y = 1.
        p[i++] = new PopUpInstantiate(popUpRed, -4, 1, 68706d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 4, 1, 68964d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRedChange, 0, 2, 69097d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue, 4.5, 3, 69885d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 2, 0, 70151d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 4.5, 0, 70284d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue,-0.5, 1, 70548d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue,-0.5, -1.5, 70681d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue,-4, -2.5, 70915d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlueChange,-4, 0, 71048d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 0, 3.2, 71458d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 3, 3, 71713d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 3, 0.5, 71846d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed,-2, -3, 72090d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed,-2, -0.5, 72223d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRedChange, 0, 1, 72511d / 1000d - startTime);

        p[i++] = new PopUpInstantiate(popUpBlue,-4.5, -3, 73027d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 4.5, 0, 73291d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -1.5, 3, 73675d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, 0, 74100d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, -2.8, 74233d / 1000d - startTime);
        // This entry and the next are mirrored in x at 4 and -4 on y = 0, and they are 260 ms
        // apart.
        p[i++] = new PopUpInstantiate(popUpBlue, 4, 0, 74619d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -4, 0, 74879d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, 3, 75012d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlueChange, -3, 3, 75410d / 1000d - startTime);

        // count starts at 0 here, unlike the other runs. The first red therefore lands on 75.812
        // seconds itself, and step n sits at 75.812 + 0.394 × n.
        interval = 0.394;
        count = 0;
        p[i++] = new PopUpInstantiate(popUpRed, 0, 0, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, -5, -3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, -2.5, 3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 0, -3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 2.5, 3, 75812d / 1000d - startTime + interval * count++);

        // This is step 5, at 75.812 + 1.97 = 77.782 seconds. The blue steps 6 to 10 that follow
        // retrace the red x positions from 312 to 317 in reverse order with y negated: 5, 3 after
        // 5, -3, then on through -5, 3 after -5, -3.
        p[i++] = new PopUpInstantiate(popUpRedChange, 5, -3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, 5, 3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, 2.5, -3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, 3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -2.5, -3, 75812d / 1000d - startTime + interval * count++);

        p[i++] = new PopUpInstantiate(popUpBlueChange, -5, 3, 75812d / 1000d - startTime + interval * count++);

        // Steps 11 to 15 place red at 0, 2, then 4, 0, then -4, 0, then 0, -2, and the
        // popUpRedChange at 0, 0.
        p[i++] = new PopUpInstantiate(popUpRed, 0, 2, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 4, 0, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, -4, 0, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 0, -2, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRedChange, 0, 0, 75812d / 1000d - startTime + interval * count++);

        // Steps 16 to 23 are 2-led pairs, each followed by its untimed partner. Step 16 is at
        // 75.812 + 6.304 = 82.116 seconds.
        p[i++] = new PopUpInstantiate(2, popUpBlue, -3, 0, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -3, 3);
        p[i++] = new PopUpInstantiate(2, popUpBlue, -5, 1.5, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -1, 1.5);
        p[i++] = new PopUpInstantiate(2, popUpBlue, 3, 3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, 3, 0);
        p[i++] = new PopUpInstantiate(2, popUpBlueChange, 1, 1.5, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlueChange, 5, 1.5);

        p[i++] = new PopUpInstantiate(2, popUpRed, -5, -1.5, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, -1, -1.5);
        p[i++] = new PopUpInstantiate(2, popUpRed, -3, 0, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, -3, -3);
        p[i++] = new PopUpInstantiate(2, popUpRed, 5, -1.5, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 1, -1.5);
        p[i++] = new PopUpInstantiate(2, popUpRedChange, 3, 0, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRedChange, 3, -3);
        // This is step 24, at 75.812 + 9.456 = 85.268 seconds. After count++ runs, count is 25.
        p[i++] = new PopUpInstantiate(popUpBlue, 0, 1, 75812d / 1000d - startTime + interval * count++);
        // count - 1 gives back the multiplier just used, 24, so this entry lands 133 ms after the
        // previous one: 85.268 + 0.133 = 85.401 seconds. It does not advance count, so each pair
        // down to step 29 is one step on the 0.394 grid plus a 133 ms partner.
        p[i++] = new PopUpInstantiate(popUpBlue, 0, 3, 75812d / 1000d - startTime + interval * (count - 1) + 133d / 1000d);
        p[i++] = new PopUpInstantiate(popUpBlue, -2.4, -0.3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -4, 1, 75812d / 1000d - startTime + interval * (count - 1) + 133d / 1000d);
        p[i++] = new PopUpInstantiate(popUpBlue, -2.4, -2.5, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -4.6, -2.5, 75812d / 1000d - startTime + interval * (count - 1) + 133d / 1000d);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, -3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, -1, 75812d / 1000d - startTime + interval * (count - 1) + 133d / 1000d);
        p[i++] = new PopUpInstantiate(popUpBlue, 2.5, -2.5, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, 4.6, -2.5, 75812d / 1000d - startTime + interval * (count - 1) + 133d / 1000d);
        p[i++] = new PopUpInstantiate(popUpBlue, 2.4, -0.3, 75812d / 1000d - startTime + interval * count++);
        // This partner belongs to step 29, at 75.812 + 11.426 + 0.133 = 87.371 seconds.
        p[i++] = new PopUpInstantiate(popUpBlueChange, 4, 1, 75812d / 1000d - startTime + interval * (count - 1) + 133d / 1000d);
        p[i++] = new PopUpInstantiate(2, popUpRed, -1.5, 3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, -4, -3);
        p[i++] = new PopUpInstantiate(2, popUpRed, 1.5, 3, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 4, -3);
        // This is the last step, 32, at 75.812 + 12.608 = 88.42 seconds. That is 405 ms before the
        // next group at 88.825.
        p[i++] = new PopUpInstantiate(2, popUpRedChange, 0, -2, 75812d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRedChange, 0, 1);

        // From here interval is 0.133, and count is reset to 1 before every small group. Each
        // group's first entry sits on its own base, and the following entries come at +0.133,
        // +0.266 and +0.399.
        interval = 133d / 1000d;
        count = 1;
        p[i++] = new PopUpInstantiate(popUpBlue, -5, 2, 88825d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -3.7, 0, 88825d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -5, -2, 88825d / 1000d - startTime + interval * count++);
        // せいか
        p[i++] = new PopUpInstantiate(popUpBlue, -1, 0, 89214d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 3, 2, 89624d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlueChange, 3, -2, 89889d / 1000d - startTime);
        // ふりうら
        count = 1;
        // These four reds use base 90.424, so they land at 90.424, 90.557, 90.69 and 90.823
        // seconds.
        p[i++] = new PopUpInstantiate(popUpRed, 5, 2.5, 90424d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 5, 0, 90424d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 5, -2.5, 90424d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 1.5, 0, 90424d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRedChange, 0.7, -2.3, 91204d / 1000d - startTime);

        // sayoto? zenpenwakan
        count = 1;
        // This blue group and the red group starting at 93.583 seconds are mirrored in x with the
        // same y values. They are 1.581 seconds apart.
        p[i++] = new PopUpInstantiate(popUpBlue, -1.8, -3, 92002d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -4.3, -2.4, 92002d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -5, 0, 92002d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlueChange, -1.8, 0, 92002d / 1000d - startTime + interval * count++);
        count = 1;
        p[i++] = new PopUpInstantiate(popUpRed, 1.8, -3, 93583d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 4.3, -2.4, 93583d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 5, 0, 93583d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 1.8, 0, 93583d / 1000d - startTime + interval * count++);
        // This popUpRedChange at 94.363 seconds is followed by a single blue at 94.76 before the
        // next block.
        p[i++] = new PopUpInstantiate(popUpRedChange, 0, -1.8, 94363d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 0, 3, 94760d / 1000d - startTime);
        // to kops
        count = 1;
        // From here to the end, the block at 88.825 to 94.76 seconds is repeated with the same
        // coordinates, and every base is moved by 6340 ms. For example, 88825 becomes 95165 and
        // 94760 becomes 101100.
        p[i++] = new PopUpInstantiate(popUpBlue, -5, 2, 95165d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -3.7, 0, 95165d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -5, -2, 95165d / 1000d - startTime + interval * count++);

        p[i++] = new PopUpInstantiate(popUpBlue, -1, 0, 95554d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, 3, 2, 95964d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlueChange, 3, -2, 96229d / 1000d - startTime);

        count = 1;
        p[i++] = new PopUpInstantiate(popUpRed, 5, 2.5, 96764d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 5, 0, 96764d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 5, -2.5, 96764d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 1.5, 0, 96764d / 1000d - startTime + interval * count++);
        // This matches the popUpRedChange at 91.204 seconds, moved by 6.34 seconds to 97.544.
        p[i++] = new PopUpInstantiate(popUpRedChange, 0.7, -2.3, 97544d / 1000d - startTime);

        // to closeEyes
        count = 1;
        // interval is set to 0.133 again, the value it has held since the first 0.133 group, so
        // the spacing here matches the groups above.
        interval = 133d / 1000d;
        p[i++] = new PopUpInstantiate(popUpBlue, -1.8, -3, 98342d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpBlue, -4.3, -2.4, 98342d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlue, -5, 0, 98342d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpBlueChange, -1.8, 0, 98342d / 1000d - startTime + interval * count++);

        count = 1;
        interval = 133d / 1000d;
        p[i++] = new PopUpInstantiate(popUpRed, 1.8, -3, 99923d / 1000d - startTime);
        p[i++] = new PopUpInstantiate(popUpRed, 4.3, -2.4, 99923d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 5, 0, 99923d / 1000d - startTime + interval * count++);
        p[i++] = new PopUpInstantiate(popUpRed, 1.8, 0, 99923d / 1000d - startTime + interval * count++);
        // This matches the popUpRedChange at 94.363 seconds, moved by 6.34 seconds to 100.703.
        p[i++] = new PopUpInstantiate(popUpRedChange, 0, -1.8, 100703d / 1000d - startTime);
        // At 101.1 seconds this is the last entry. Every slot after it in the 500-slot array stays
        // null.
        p[i++] = new PopUpInstantiate(popUpBlue, 0, 3, 101100d / 1000d - startTime);

        // Entries were written contiguously from index 0, so the first null marks the end of the
        // chart. The loop logs the PopUp value of each entry before that point and then stops.
        for (int j = 0; j < p.Length; j++) {
            if (p[j] != null)
                Debug.Log("GlorMornNormal:p[" + j + "]:" + p[j].PopUp);
            else
                break;
        }
        // The whole 500-slot array is returned, including the null slots after the last entry. Any
        // code reading it has to stop or skip at the first null.
        return p;
    }
}
