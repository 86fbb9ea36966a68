using DxLibDLL;

using Symedor.GameEngine.DxLib.Sound;
using Symedor.GameEngine.Util;

namespace BoonStriker.Common {
	public class SoundHolder {
		public DxSound fast_move; // ＳＥ：ファストムーブ
		public DxSound laser; // ＳＥ：レーザー
		public DxSound reflect; // ＳＥ：反射
		public DxSound shot; // ＳＥ：ショット
		public DxSound slash; // ＳＥ：ずんばらりん
		public DxSound slide; // ＳＥ：スライド
		public DxSound tiun; // ＳＥ：ちゅいん
		public DxSound select; // ＳＥ：選択音
		public DxSound ok; // ＳＥ：決定音
		public DxSound ng; // ＳＥ：失敗音
		public DxSound hit; // ＳＥ：敵命中音
		public DxSound flap; // ＳＥ：おおきく　はばたいた時
		public DxSound burst;
		public DxSound concentrate; // ＳＥ：気迫溜め
		public DxSound throwing; // ＳＥ：おもりを投げる音
		public DxSound explode_s;

		/// <summary>
		/// Marks battle1 to load as looping music rather than a one-shot effect.
		/// </summary>
		[DxSoundField(Music = true, Looped = true)]
		public DxSound battle1; // ミュージック：戦い１

		public SoundHolder() {
			// The loader is given this holder and the data/sound folder, and fills the DxSound
			// fields above.
			new DxSoundFieldLoader().Load("data/sound", this);
		}
	}
}
