namespace FADE
{
    //デリゲートを介したコールバックを行うと、やたらアロケーションが発生してしまう問題に対応するメソッド群
    /// <summary>シェーダーのフェードレート取得デリゲート</summary>
    public delegate void DelegateOnFadeProcess(float ratio);
}
