/*
 * Renders a tree of Block objects into ImageSharp images, with one method per kind of block: text,
 * image, stack or dock, grid, canvas, table and shape. Each of these methods allocates a canvas of
 * the block's inner size through CreateImage, draws or lays out its content, stores the result in
 * block.Image and returns it. Container methods first render their children through RenderItems,
 * which works one by one or in parallel depending on Env. They then compute each child's top-left
 * corner with GetPositionX and GetPositionY and composite it with Render, which by default
 * disposes the child image once it has been drawn. Smaller helpers crop or resize images in place
 * and merge string or object dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SixLabors.Fonts;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Drawing.Processing;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using JaltaNor.FlexRenderer.Models;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Models.BlockOptions;
using JaltaNor.FlexRenderer.Services;
using TextOptions = SixLabors.Fonts.TextOptions;

namespace JaltaNor.FlexRenderer
{
    /// <summary>
    /// Internal, so only code in the same assembly can call these extensions.
    /// </summary>
    internal static class RenderExtensions
    {
        /// <summary>
        /// Draws the block's text on a fresh canvas. The SixLabors options are copied into a new
        /// TextOptions, so the origin, wrapping and alignment set below change only the copy. Note
        /// that the block's Text itself can be rewritten by CompressText.
        /// </summary>
        public static Image RenderText(this Block block)
        {
            int width = block.InnerWidth;
            int height = block.InnerHeight;

            Image image = CreateImage(block);

            var textOptions = new TextOptions(block.TextOptions.TextOptionsSixLabors);

            int positionX = 0;
            int positionY = 0;

            if (block.TextOptions.IsWrapping)
            {
                // Размер для переноса
                textOptions.WrappingLength = block.Width;
            }

            // Center example: with PaddingLeft 4, block Width 200 and measured text Width 120,
            // positionX = 4 + 100 - 60 = 44. Right uses the canvas width (InnerWidth) minus the
            // right padding and the text width.
            switch (block.TextOptions.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    positionX = block.PaddingLeft;
                    break;
                case HorizontalAlignment.Center:
                    positionX = block.PaddingLeft + RenderHelpers.ToInt(block.Width / 2f) - RenderHelpers.ToInt(block.TextOptions.Width / 2f);
                    break;
                case HorizontalAlignment.Right:
                    positionX = width - block.PaddingRight - block.TextOptions.Width;
                    break;
            }
            switch (block.TextOptions.VerticalAlignment)
            {
                case VerticalAlignment.Top:
                    positionY = block.PaddingTop;
                    break;
                case VerticalAlignment.Bottom:
                    positionY = height - block.PaddingBottom - block.TextOptions.Height;
                    break;
            }

            // The Y origin is the vertical middle of the canvas. Combined with
            // VerticalAlignment.Center on the copy, this centres the text line on it; for a canvas
            // 40 pixels high the text is centred on y = 20.
            textOptions.Origin = new(positionX, height / 2f);
            // Lets fonts that carry COLR colour glyph tables, such as colour emoji fonts, draw in
            // colour rather than as plain outlines.
            textOptions.ColorFontSupport = ColorFontSupport.MicrosoftColrFormat;
            textOptions.VerticalAlignment = VerticalAlignment.Center;

            // When the measured text is wider than the block and the block's own SixLabors options
            // have no wrapping length set (negative), the text is shortened to fit block.Width.
            // The shortened string is written back into the block, so later renders start from it.
            if (block.TextOptions.Width > block.Width && block.TextOptions.TextOptionsSixLabors.WrappingLength < 0)
            {
                block.TextOptions.Text = RenderHelpers.CompressText(block.TextOptions.Text, block.TextOptions.Font, block.Width);
            }

            // Runs after compression, so it works on the final text that will be drawn.
            RenderHelpers.ColorizeTextRatingIfNeeded(block.TextOptions);

            image.Mutate(context =>
            {
                context.DrawText(textOptions, block.TextOptions.Text + " ", block.TextOptions.Foreground);
            });
            // Parent containers read block.Image after RenderItems, so it must be assigned before
            // returning.
            block.Image = image;

            return image;
        }

        /// <summary>
        /// ImageScale runs first and resizes the source image in place to the block's Width by
        /// Height, so the position maths below can use block.Width and block.Height as the drawn
        /// size.
        /// </summary>
        public static Image RenderImage(this Block block)
        {
            block.ImageScale();

            int width = block.InnerWidth;
            int height = block.InnerHeight;

            Image image = CreateImage(block);

            int positionX = 0;
            switch (block.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    positionX = block.PaddingLeft;
                    break;
                case HorizontalAlignment.Right:
                    // Right example: with InnerWidth 220, PaddingRight 10 and Width 200, the image
                    // starts at x = 10.
                    positionX = width - block.PaddingRight - block.Width;
                    break;
                case HorizontalAlignment.Center:
                    positionX = block.PaddingLeft + RenderHelpers.ToInt(block.Width / 2f) - RenderHelpers.ToInt(block.Width / 2f);
                    break;
            }

            int positionY = 0;
            switch (block.VerticalAlignment)
            {
                case VerticalAlignment.Top:
                    positionY = block.PaddingTop;
                    break;
                case VerticalAlignment.Bottom:
                    // Bottom example: with InnerHeight 60, PaddingBottom 5 and Height 50, the
                    // image starts at y = 5.
                    positionY = height - block.PaddingBottom - block.Height;
                    break;
                case VerticalAlignment.Center:
                    positionY = block.PaddingTop + RenderHelpers.ToInt(block.Height / 2f) - RenderHelpers.ToInt(block.Height / 2f);
                    break;
            }

            var newPoint = new Point(positionX, positionY);
            var opacity = 1f;
            int blockOpacity = block.ImageOptions.Opacity;
            // Opacity is a percentage. Only values from 1 to 99 give partial opacity, for example
            // 40 becomes 0.4. A value of 0, 100 or anything out of range draws fully opaque.
            if (blockOpacity > 0 && blockOpacity < 100) opacity = block.ImageOptions.Opacity / 100f;
            image.Mutate(context =>
            {
                context.DrawImage(block.ImageOptions.Image, newPoint, opacity);
            });
            block.Image = image;

            return image;
        }

        /// <summary>
        /// Without docking, items are stacked in one direction according to the block's
        /// PanelOptions. With docking, items are split by their alignment into two edge groups and
        /// one optional centre item.
        /// </summary>
        public static Image RenderStack(this Block block)
        {
            Image image = CreateImage(block);

            if (!block.PanelOptions.IsDocking)
            {
                // The padding is the start point and the block's Width and Height are the extent
                // that items are aligned and stacked within.
                RenderStack(image, block.Items, block.PaddingLeft, block.PaddingTop, block.PanelOptions.Spacing, block.PanelOptions, block.Width, block.Height);
            }
            else
            {
                // is dock
                if (block.PanelOptions.Orientation == PanelOrientation.Horizontal)
                {
                    // render left side
                    Block[] leftSideItems = block.Items
                        .Where(item => item.HorizontalAlignment == HorizontalAlignment.Left)
                        .ToArray();

                    // render right side
                    Block[] rightSideItems = block.Items
                        .Where(item => item.HorizontalAlignment == HorizontalAlignment.Right)
                        .Reverse()
                        .ToArray();

                    // render center
                    Block[] centerItems = block.Items
                        .Where(item => item.HorizontalAlignment == HorizontalAlignment.Center)
                        .ToArray();

                    // A dock allows at most one centre item. Items whose HorizontalAlignment is
                    // none of Left, Right or Center belong to no group and are not drawn in dock
                    // mode.
                    if (centerItems.Length > 1)
                        throw new InvalidDataException($"Cannot be more than one item with the center alignment for dock '{block.GetName()}'");


                    // Left items are always laid out left to right with a fresh PanelOptions,
                    // whatever direction the block itself declares; only Spacing comes from the
                    // block.
                    RenderStack(image, leftSideItems, block.PaddingLeft, block.PaddingTop, block.PanelOptions.Spacing, new PanelOptions()
                    {
                        OrientationUser = PanelOrientation.Horizontal,
                        HorizontalDirectionUser = PanelHorizontalDirection.LeftToRight,
                    }, block.Width, block.Height);

                    // Right items were reversed above and are then placed right to left, so the
                    // first one drawn sits at the right edge. For declared right items A, B the
                    // result reads A, B from left to right, which keeps the declaration order.
                    RenderStack(image, rightSideItems, block.PaddingLeft, block.PaddingTop, block.PanelOptions.Spacing, new PanelOptions()
                    {
                        OrientationUser = PanelOrientation.Horizontal,
                        HorizontalDirectionUser = PanelHorizontalDirection.RightToLeft,
                    }, block.Width, block.Height);

                    if (centerItems.Any())
                    {
                        var centerBlock = centerItems.First();
                        // The centre item is rendered here rather than through RenderItems. It is
                        // aligned against the whole block area, so its position does not account
                        // for the space taken by the side items.
                        centerBlock.Render();
                        int posX = GetPositionX(block.PaddingLeft, block.Width, centerBlock);
                        int posY = GetPositionY(block.PaddingTop, block.Height, centerBlock);
                        image.Render(centerBlock.Image, posX, posY, centerBlock.OpacityFloat);
                    }
                }
                else if (block.PanelOptions.Orientation == PanelOrientation.Vertical)
                {
                    // render top side
                    Block[] topSideItems = block.Items
                        .Where(item => item.VerticalAlignment == VerticalAlignment.Top)
                        .ToArray();

                    // render center
                    Block[] centerItems = block.Items
                        .Where(item => item.VerticalAlignment == VerticalAlignment.Center)
                        .ToArray();

                    // render bottom side
                    Block[] bottomSideItems = block.Items
                        .Where(item => item.VerticalAlignment == VerticalAlignment.Bottom)
                        .Reverse()
                        .ToArray();

                    // The same single-centre rule applies for vertical docks. Items whose
                    // VerticalAlignment is none of Top, Center or Bottom are not drawn.
                    if (centerItems.Length > 1)
                        throw new InvalidDataException($"Cannot be more than one item with the center alignment for dock '{ block.GetName()}'");


                    RenderStack(image, topSideItems, block.PaddingLeft, block.PaddingTop, block.PanelOptions.Spacing, new PanelOptions()
                    {
                        OrientationUser = PanelOrientation.Vertical,
                        VerticalDirectionUser = PanelVerticalDirection.TopToBottom,
                    }, block.Width, block.Height);

                    // Bottom items were reversed, so after bottom-to-top placement they read top
                    // to bottom in their declared order.
                    RenderStack(image, bottomSideItems, block.PaddingLeft, block.PaddingTop, block.PanelOptions.Spacing, new PanelOptions()
                    {
                        OrientationUser = PanelOrientation.Vertical,
                        VerticalDirectionUser = PanelVerticalDirection.BottomToTop,
                    }, block.Width, block.Height);

                    if (centerItems.Any())
                    {
                        var centerBlock = centerItems.First();
                        centerBlock.Render();
                        int posX = GetPositionX(block.PaddingLeft, block.Width, centerBlock);
                        int posY = GetPositionY(block.PaddingTop, block.Height, centerBlock);
                        image.Render(centerBlock.Image, posX, posY, centerBlock.OpacityFloat);
                    }
                }
            }

            block.Image = image;

            return image;
        }

        /// <summary>
        /// Returns the host untouched when there are no items. Otherwise it renders every item
        /// first, possibly in parallel, and then composites them one at a time along the main axis.
        /// The cross-axis position of each item comes from its own alignment within hostWidth or
        /// hostHeight.
        /// </summary>
        public static Image RenderStack(Image host, IEnumerable<Block> items, int startX, int startY, int spacing,
            PanelOptions panelOptions, int hostWidth, int hostHeight)
        {
            if (!items.Any())
                return host;

            int positionX = startX;
            int positionY = startY;
            items.RenderItems();

            if (panelOptions.Orientation == PanelOrientation.Horizontal)
            {
                // Horizontal
                //================
                if (panelOptions.HorizontalDirection == PanelHorizontalDirection.LeftToRight)
                {
                    foreach (var item in items)
                    {
                        positionX += item.MarginLeft;

                        positionY = GetPositionY(startY, hostHeight, item);


                        host.Render(item.Image, positionX, positionY, item.OpacityFloat);

                        // Left-to-right example: with startX 5 and spacing 4, an item with
                        // MarginLeft 2, InnerWidth 30 and MarginRight 3 is drawn at x = 7, and the
                        // next item starts from 7 + 3 + 30 + 4 = 44.
                        positionX += item.MarginRight + item.InnerWidth + spacing;
                    }
                }
                else if (panelOptions.HorizontalDirection == PanelHorizontalDirection.RightToLeft)
                {
                    // Starts at the far edge and steps left before each draw. Example: with
                    // hostWidth 200 and startX 5, the cursor starts at 205. An item with
                    // MarginRight 3 and InnerWidth 30 is drawn at 172, and MarginLeft 2 plus
                    // spacing 4 then move the cursor to 166.
                    positionX = hostWidth + startX;
                    foreach (var item in items)
                    {
                        positionX -= item.MarginRight + item.InnerWidth;

                        positionY = GetPositionY(startY, hostHeight, item);


                        host.Render(item.Image, positionX, positionY, item.OpacityFloat);

                        positionX -= item.MarginLeft + spacing;
                    }
                }
            }
            else if (panelOptions.Orientation == PanelOrientation.Vertical)
            {
                // Vertical
                //================
                if (panelOptions.VerticalDirection == PanelVerticalDirection.TopToBottom)
                {
                    foreach (var item in items)
                    {
                        positionX = GetPositionX(startX, hostWidth, item);

                        positionY += item.MarginTop;
                        host.Render(item.Image, positionX, positionY, item.OpacityFloat);

                        // Spacing is also added after the last item, which is harmless because
                        // nothing follows it.
                        positionY += item.MarginBottom + item.InnerHeight + spacing;
                    }
                }
                else if (panelOptions.VerticalDirection == PanelVerticalDirection.BottomToTop)
                {
                    // Starts at hostHeight + startY and moves up before each draw, mirroring the
                    // right-to-left pass.
                    positionY = hostHeight + startY;
                    foreach (var item in items)
                    {
                        positionX = GetPositionX(startX, hostWidth, item);

                        positionY -= item.MarginBottom + item.InnerHeight;
                        host.Render(item.Image, positionX, positionY, item.OpacityFloat);

                        positionY -= item.MarginTop + spacing;
                    }
                }
            }

            return host;
        }

        /// <summary>
        /// GridMatrix[row, col] holds the block for a cell, or null for an empty cell. Cell origins
        /// are cumulative sums of the Cols widths and Rows heights, starting from the padding, and
        /// each child is aligned inside its own cell.
        /// </summary>
        public static Image RenderGrid(this Block block)
        {
            Image image = CreateImage(block);

            int positionX = block.PaddingLeft;
            int positionY = block.PaddingTop;

            block.Items.RenderItems();

            for (int row = 0; row < block.GridOptions.Rows.Count; row++)
            {
                // X is reset to the left padding at the start of every row, while Y keeps
                // accumulating row heights.
                positionX = block.PaddingLeft;
                for (int col = 0; col < block.GridOptions.Cols.Count; col++)
                {
                    Block blockCell = block.GridOptions.GridMatrix[row, col];
                    if (blockCell != null)
                    {
                        // Crops the cell's image in place to the cell size, keeping its top-left
                        // region, before it is drawn.
                        blockCell.Image.TrimImageIfBigger(block.GridOptions.Cols[col].Width, block.GridOptions.Rows[row].Height);
                        int posX = GetPositionX(positionX, block.GridOptions.Cols[col].Width, blockCell);
                        int posY = GetPositionY(positionY, block.GridOptions.Rows[row].Height, blockCell);
                        image.Render(blockCell.Image, posX, posY, blockCell.OpacityFloat);
                    }

                    // X advances even for empty cells, so later columns stay aligned.
                    positionX += block.GridOptions.Cols[col].Width;
                }
                positionY += block.GridOptions.Rows[row].Height;
            }

            block.Image = image;

            return image;
        }

        /// <summary>
        /// Children are placed at their absolute PositionX and PositionY in Items order, so later
        /// items paint over earlier ones. Render skips any item whose position is at or past the
        /// canvas's right or bottom edge.
        /// </summary>
        public static Image RenderCanvas(this Block block)
        {
            Image image = CreateImage(block);

            block.Items.RenderItems();
            foreach (var item in block.Items)
            {
                image.Render(item.Image, item.PositionX, item.PositionY, item.OpacityFloat);
            }

            block.Image = image;

            return image;
        }

        /// <summary>
        /// Lays out the table column by column. For each rendered column it draws the header and
        /// then walks down that column's cells, resetting Y to the top padding afterwards. Cell i
        /// is paired with Rows[i] for its margins, so Rows needs at least as many entries as any
        /// column has Items.
        /// </summary>
        public static Image RenderTable(this Block block)
        {
            Image image = CreateImage(block);

            int heightHeader = block.TableOptions.HeaderHeight;
            int heightRow = block.TableOptions.RowHeight;

            int positionX = block.PaddingLeft;
            int positionY = block.PaddingTop;

            block.Items.RenderItems();
            // Header items of rendered columns are rendered here as well, so their Image is ready
            // before the loop.
            block.TableOptions.Columns.Where(c => c.IsRender).Select(c => c.HeaderItem).RenderItems();

            foreach (var column in block.TableOptions.Columns)
            {
                if (!column.IsRender) continue;

                // Headers are drawn only when HeaderHeight is positive. They are offset by
                // MarginLeft at draw time because positionX is advanced by that margin only
                // afterwards. No opacity is passed, so headers draw fully opaque.
                if (heightHeader > 0 && column.HeaderItem is not null && column.HeaderItem.IsRender)
                {
                    column.HeaderItem.Image.TrimImageIfBigger(column.Width, heightHeader);

                    int posX = GetPositionX(positionX, column.Width, column.HeaderItem);
                    int posY = GetPositionY(positionY, heightHeader, column.HeaderItem);
                    image.Render(column.HeaderItem.Image, posX + column.MarginLeft, posY);
                }

                // The header height is reserved even when a column has no header drawn, which
                // keeps row Y positions equal across columns.
                positionY += heightHeader;
                positionX += column.MarginLeft;

                for (int i = 0; i < column.Items.Count; i++)
                {
                    var cell = column.Items[i];
                    var row = block.TableOptions.Rows[i];

                    if (cell != null && cell.IsRender)
                    {
                        cell.Image.TrimImageIfBigger(column.Width, heightRow);

                        int posX = GetPositionX(positionX, column.Width, cell);
                        int posY = GetPositionY(positionY, heightRow, cell);
                        // The cell is aligned within RowHeight and then pushed down by its row's
                        // top margin.
                        image.Render(cell.Image, posX, posY + row.MarginTop, cell.OpacityFloat);
                    }

                    // Row step example: with RowHeight 20, MarginTop 2, MarginBottom 3 and
                    // SpacingRow 1, each row advances Y by 26. Y advances for null or hidden cells
                    // too, so rows line up across columns.
                    positionY += heightRow + row.MarginBottom + row.MarginTop + block.TableOptions.SpacingRow;
                }

                // Together with the MarginLeft added earlier, each column consumes MarginLeft +
                // Width + MarginRight + SpacingCol horizontally.
                positionX += column.Width + column.MarginRight + block.TableOptions.SpacingCol;
                positionY = block.PaddingTop;
            }

            block.Image = image;

            return image;
        }

        /// <summary>
        /// Rectangle fills the whole canvas with the fill colour, padding area included. Ellipse
        /// draws a 2-pixel outline centred on the canvas, built from half the canvas width and
        /// height. Any other ShapeType leaves only the background from CreateImage.
        /// </summary>
        public static Image RenderShape(this Block block)
        {
            int width = block.InnerWidth;
            int height = block.InnerHeight;

            Image image = CreateImage(block);

            if (block.ShapeOptions.ShapeType == ShapeType.Rectangle)
            {
                RenderHelpers.FillImage(image, block.ShapeOptions.Fill);
            }
            else if (block.ShapeOptions.ShapeType == ShapeType.Ellipse)
            {
                SixLabors.ImageSharp.Drawing.EllipsePolygon ellipse = new(
                    RenderHelpers.ToInt(width / 2f), RenderHelpers.ToInt(height / 2f),
                    RenderHelpers.ToInt(width / 2f), RenderHelpers.ToInt(height / 2f));

                image.Mutate(x => x.Draw(block.ShapeOptions.Fill, 2, ellipse));
            }

            block.Image = image;

            return image;
        }

        /// <summary>
        /// Returns the top edge for the block inside a vertical slot that starts at startY and is
        /// height pixels tall. Center example: with startY 10, MarginTop 2, height 50 and
        /// InnerHeight 20, the result is 10 + 2 + 25 - 10 = 27. Bottom with MarginBottom 3 gives 10
        /// + 50 - 20 - 3 = 37. Any other alignment throws.
        /// </summary>
        public static int GetPositionY(int startY, int height, Block block)
        {
            switch (block.VerticalAlignment)
            {
                case VerticalAlignment.Top:
                    return startY + block.MarginTop;
                case VerticalAlignment.Center:
                    return startY + block.MarginTop + RenderHelpers.ToInt(height / 2f) - RenderHelpers.ToInt(block.InnerHeight / 2f);
                case VerticalAlignment.Bottom:
                    return startY + height - block.InnerHeight - block.MarginBottom;
                default:
                    throw new InvalidOperationException("cannot determ position Y for element " + block.GetName());
            }
        }

        /// <summary>
        /// Horizontal counterpart of GetPositionY. Center example: with startX 0, MarginLeft 0,
        /// width 100 and InnerWidth 40, the result is 50 - 20 = 30. Any other alignment throws.
        /// </summary>
        public static int GetPositionX(int startX, int width, Block block)
        {
            switch (block.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    return startX + block.MarginLeft;
                case HorizontalAlignment.Center:
                    return startX + block.MarginLeft + RenderHelpers.ToInt(width / 2f) - RenderHelpers.ToInt(block.InnerWidth / 2f);
                case HorizontalAlignment.Right:
                    return startX + width - block.InnerWidth - block.MarginRight;
                default:
                    throw new InvalidOperationException("cannot determ position X for element " + block.GetName());
            }
        }

        /// <summary>
        /// Resizes the block's source image itself through Mutate, forcing both dimensions without
        /// keeping the aspect ratio. Calling it again at the same size does nothing.
        /// </summary>
        public static void ImageScale(this Block block)
        {
            var image = block.ImageOptions.Image;
            if (image is null) return;

            var targetWidth = block.Width;
            var targetHeight = block.Height;

            if (image.Width != targetWidth || image.Height != targetHeight)
            {
                image.Mutate(x => x.Resize(targetWidth, targetHeight, KnownResamplers.Lanczos8));
            }
        }

        /// <summary>
        /// Crops in place from the top-left so that neither side exceeds its limit; sizes only ever
        /// shrink. Example: 150 by 40 with limits 100 by 50 becomes 100 by 40.
        /// </summary>
        public static void TrimImageIfBigger(this Image image, int maxWidth, int maxHeight)
        {
            if (image is null) return;

            if (image.Width > maxWidth || image.Height > maxHeight)
            {
                int newWidth = image.Width > maxWidth ? maxWidth : image.Width;
                int newHeight = image.Height > maxHeight ? maxHeight : image.Height;

                image.Mutate(x => x.Crop(newWidth, newHeight));
            }
        }

        /// <summary>
        /// Stretches only the sides that are too small, using Lanczos8. Example: 80 by 60 with
        /// minimums 100 by 50 becomes 100 by 60.
        /// </summary>
        public static void ScaleImageIfSmaller(this Image image, int minWidth, int minHeight)
        {
            if (image is null) return;

            if (image.Width < minWidth || image.Height < minHeight)
            {
                int newWidth = image.Width < minWidth ? minWidth : image.Width;
                int newHeight = image.Height < minHeight ? minHeight : image.Height;

                image.Mutate(x => x.Resize(newWidth, newHeight, KnownResamplers.Lanczos8));
            }
        }

        /// <summary>
        /// Draws renderImage onto image with normal blending and the given opacity. Unless
        /// isDispose is false it then disposes renderImage, so a child's Image can no longer be
        /// used after it has been composited. A null on either side, or a start point at or beyond
        /// the right or bottom edge, draws nothing and disposes nothing.
        /// </summary>
        public static void Render(this Image image, Image renderImage, int posX, int posY, float opacity = 1f, bool isDispose = true)
        {
            if (image is null || renderImage is null) return;
            if (posX >= image.Width || posY >= image.Height)
            {
                return;
            }

            image.Mutate(context =>
            {
                context.DrawImage(renderImage, new Point(posX, posY), PixelColorBlendingMode.Normal, opacity);
            });
            if (isDispose)
                renderImage.Dispose();
        }

        /// <summary>
        /// Builds a canvas of InnerWidth by InnerHeight. A solid Background takes priority over
        /// BackgroundImage; the crop flag is inverted before being passed to FillImage. Colorizing,
        /// when enabled, is applied after either fill.
        /// </summary>
        public static Image CreateImage(Block block)
        {
            Image image = RenderHelpers.CreateImage(block.InnerWidth, block.InnerHeight);

            if (block.Background != null)
            {
                RenderHelpers.FillImage(image, block.Background.Value);
            }
            else if (block.BackgroundImage != null)
            {
                RenderHelpers.FillImage(image, block.BackgroundImage, !block.IsUseBackgroundCrop, block.BackgroundImageOpacity);
            }

            if (block.ColorizeBackgroundOptions is not null && block.ColorizeBackgroundOptions.IsEnabled)
                RenderHelpers.ColorizeImage(image, block.ColorizeBackgroundOptions);

            return image;
        }

        /// <summary>
        /// Adds or overwrites each key from anotherDictionary, so its value wins on duplicates. A
        /// null on either side, or an empty source of updates, leaves the target unchanged.
        /// </summary>
        public static void UpdateDictionary(this Dictionary<string, string> source, Dictionary<string, string> anotherDictionary)
        {
            if (source is null || anotherDictionary is null || !anotherDictionary.Any()) return;

            foreach (var keyItem in anotherDictionary)
            {
                source[keyItem.Key] = keyItem.Value;
            }
        }

        /// <summary>
        /// Same merge rule as the string overload, for object values.
        /// </summary>
        public static void UpdateDictionary(this Dictionary<string, object> source, Dictionary<string, object> anotherDictionary)
        {
            if (source is null || anotherDictionary is null || !anotherDictionary.Any()) return;

            foreach (var keyItem in anotherDictionary)
            {
                source[keyItem.Key] = keyItem.Value;
            }
        }

        /// <summary>
        /// Parallel.ForEach returns only after every block has finished, so callers can read each
        /// child's Image right after this call in either mode.
        /// </summary>
        private static void RenderItems(this IEnumerable<Block> blocks)
        {
            if (Env.IsMultithreadingRender)
            {
                Parallel.ForEach(blocks, new ParallelOptions { MaxDegreeOfParallelism = Env.MultithreadingMaxThreadsRender },
                    block =>
                    {
                        block.RenderItem();
                    });
            }
            else
            {
                foreach (var block in blocks)
                {
                    block.RenderItem();
                }
            }
        }

        /// <summary>
        /// Null blocks and blocks with IsRender false are skipped and keep whatever Image they
        /// hold. Render and TrimImageIfBigger return early on a null image, so containers can pass
        /// such blocks through.
        /// </summary>
        internal static void RenderItem(this Block block)
        {
            if (block is not null && block.IsRender) block.Render();
        }
    }
}
