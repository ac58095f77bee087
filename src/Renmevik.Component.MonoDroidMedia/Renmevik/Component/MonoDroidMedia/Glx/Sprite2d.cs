namespace Renmevik.Component.MonoDroidMedia.Glx
{
    using Android.Opengl;
    using Android.Util;


/**
 * Base class for stuff we like to draw.
 */
public class Sprite2d {
    /// <summary>
    /// Every draw overload reuses this buffer to avoid allocating each frame, so one sprite must
    /// not be drawn from two threads at once.
    /// </summary>
    private float[] mScratchMatrix = new float[16];

    private Drawable2d mDrawable;
    private float[] mColor;      // RGBA
    private int mTextureId;

    // Geometry.
    private float mAngle;
    private float mScaleX, mScaleY;
    private float mPosX, mPosY;



    /**
     * Model-view matrix.  Computed on-demand and cached.
     */
    private float[] mModelViewMatrix;
    /// <summary>
    /// Only scale, angle and position affect the matrix, so setColor and setTexture leave this flag
    /// alone.
    /// </summary>
    private bool mMatrixReady;   // should set to false when changing scale/angle/position

    private static string TAG = GlUtil.TAG;

    public Sprite2d(Drawable2d drawable) {
        mDrawable = drawable;
        mColor = new float[4];
        mColor[3] = 1.0f;           // start out opaque
        // Stays -1 until setTexture is called; the textured draw overloads pass it on as it is.
        mTextureId = -1;

        mModelViewMatrix = new float[16];
        mMatrixReady = false;

        // With position and angle still zero, the first matrix built is the identity.
        setScale(1.0f, 1.0f);
    }

    /**
     * Re-computes mModelViewMatrix, using the current translate / rotate / scale values.
     */
    private void recomputeMatrix() {
        float[] modelView = mModelViewMatrix;

        // Transforms are applied in reverse order of these calls, so vertices are scaled, then
        // rotated, then translated. With scale 2 and position (10,0), vertex (1,0) becomes (2,0)
        // and then (12,0).
        Matrix.SetIdentityM(modelView, 0);
        Matrix.TranslateM(modelView, 0, mPosX, mPosY, 0.0f);
        // Skipping the rotation at zero gives the same matrix with less work.
        if (mAngle != 0.0f) {
            Matrix.RotateM(modelView, 0, mAngle, 0.0f, 0.0f, 1.0f);
        }
        Matrix.ScaleM(modelView, 0, mScaleX, mScaleY, 1.0f);
        mMatrixReady = true;
    }

    /**
     * Returns the Sprite's current X scaling factor.
     */
    public float getScaleX() {
        return mScaleX;
    }

    /**
     * Returns the Sprite's current Y scaling factor.
     */
    public float getScaleY() {
        return mScaleY;
    }

    /**
     * Sets the X and Y scale factors.
     */
    public void setScale(float scaleX, float scaleY) {
        mScaleX = scaleX;
        mScaleY = scaleY;
        mMatrixReady = false;
    }

    /**
     * Get the Sprite's current rotation angle, in degrees.
     */
    public float getRotation() {
        return mAngle;
    }

    /**
     * Sets the rotation angle, in degrees.  Sprite will rotate counter-clockwise.
     */
    public void setRotation(float angle) {
        // Brings the angle into the open range -360 to 360 and keeps its sign: 725 becomes 5, -370
        // becomes -10, and 360 becomes 0.
        while (angle >= 360.0f) {
            angle -= 360.0f;
        }
        while (angle <= -360.0f) {
            angle += 360.0f;
        }
        mAngle = angle;
        mMatrixReady = false;
    }

    /**
     * Returns the position on the X axis.
     */
    public float getPositionX() {
        return mPosX;
    }

    /**
     * Returns the position on the Y axis.
     */
    public float getPositionY() {
        return mPosY;
    }

    /**
     * Sets the sprite position.
     */
    public void setPosition(float posX, float posY) {
        mPosX = posX;
        mPosY = posY;
        mMatrixReady = false;
    }

    /**
     * Returns a reference to the sprite's internal model-view matrix.
     * <p>
     * Returns the exact same matrix each time (it's our internal model matrix, not a copy).
     * Callers of this should use the matrix immediately or make a copy.
     *
     * @return model-view matrix
     */
    public float[] getModelViewMatrix() {
        // Built lazily, so any number of setter calls cost one rebuild at the next read.
        if (!mMatrixReady) {
            recomputeMatrix();
        }
        return mModelViewMatrix;
    }

    /**
     * Sets the draw color for the sprite.
     */
    public void setColor(float red, float green, float blue) {
        // Alpha is not touched here and keeps its opaque 1.0 from the constructor.
        mColor[0] = red;
        mColor[1] = green;
        mColor[2] = blue;
    }

    /**
     * Sets the texture to use for the sprite.
     */
    public void setTexture(int textureId) {
        mTextureId = textureId;
    }

    /**
     * Gets the color of the sprite.
     */
    public float[] getColor() {
        // Returns the internal array, so a caller's changes show up in the next draw.
        return mColor;
    }

    /**
     * Issues the draw call.
     */
    public void draw(FlatShadedProgram program, float[] projectionMatrix) {
        // Compute model/view/projection matrix.
        Matrix.MultiplyMM(mScratchMatrix, 0, projectionMatrix, 0, getModelViewMatrix(), 0);

        // Flat-colour draw of the whole vertex array as one triangle strip.
        program.draw(mScratchMatrix, mColor, null, 1.0f,
                mDrawable.getVertexArray(), 0, mDrawable.getVertexCount(),
                mDrawable.getCoordsPerVertex(), mDrawable.getVertexStride(),
                TriangleMode.Strip);
    }

    /**
     * Issues the draw call.
     */
    public void draw(Texture2dProgram program, float[] projectionMatrix) {
        // Compute model/view/projection matrix.
        Matrix.MultiplyMM(mScratchMatrix, 0, projectionMatrix, 0, getModelViewMatrix(), 0);
        // An identity texture matrix leaves the drawable's texture coordinates unchanged.
        program.draw(mScratchMatrix, mDrawable.getVertexArray(), 0,
                mDrawable.getVertexCount(), mDrawable.getCoordsPerVertex(),
                mDrawable.getVertexStride(), GlUtil.IDENTITY_MATRIX,
                mDrawable.getTexCoordArray(), mTextureId,
                mDrawable.getTexCoordStride());
    }

    /**
     * Issues the draw call.
     */
    public void draw(Texture2dProgram program, float[] projectionMatrix, float[] texMatrix) {
        // Compute model/view/projection matrix.
        Matrix.MultiplyMM(mScratchMatrix, 0, projectionMatrix, 0, getModelViewMatrix(), 0);
        program.draw(mScratchMatrix, mDrawable.getVertexArray(), 0,
                mDrawable.getVertexCount(), mDrawable.getCoordsPerVertex(),
                mDrawable.getVertexStride(), texMatrix,
                mDrawable.getTexCoordArray(), mTextureId,
                mDrawable.getTexCoordStride());
    }

    public override string ToString() {
        return "[Sprite2d pos=" + mPosX + "," + mPosY +
                " scale=" + mScaleX + "," + mScaleY +
                " angle=" + mAngle + " color={" + mColor[0] + "," + mColor[1] +
                "," + mColor[2] + "} drawable=" + mDrawable + "]";
    }
}
}
