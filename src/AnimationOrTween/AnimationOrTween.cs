namespace AnimationOrTween
{
    /// <summary>
    /// Play direction
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// The sign gives the play direction, so Reverse and Forward negate each other.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// What to do if the animation reaches backward beginning or its forward end
    /// </summary>
    public enum DisableCondition
    {
        /// <summary>
        /// Each value matches the sign of the Direction after which it disables.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable        =  0,
        DisableAfterForward =  1,
    }

    /// <summary>
    /// What to do if the animation is disabled
    /// </summary>
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
